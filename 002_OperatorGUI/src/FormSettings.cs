/*
 * Declares per-user preferences as typed properties over ApplicationSettingsBase. Each property
 * reads and writes the base indexer under its own name, and when nothing has been saved, its
 * DefaultSettingValue string is converted to the property type. Values load on first access and
 * stay in memory until Save is called on the instance. Most flags come in sound, window and flash
 * triples per event, and four integers give the medium and high priority thresholds for requests
 * and chats.
 */
using System.Configuration;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    /// <summary>
    /// The user settings every form reads and saves (user scope: kept per user by the settings provider).
    /// The default server URL points at this machine.
    /// </summary>
    internal sealed class FormSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// CSSUrl, stringID, OperatorLogin and Account default to empty strings, and empty is what
        /// is read until a value is saved.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string CSSUrl { get { return (string)this["CSSUrl"]; } set { this["CSSUrl"] = value; } }
        /// <summary>
        /// Color is a free string; nothing here checks it against a set of names, so any saved text
        /// comes back as is.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Office 2007 Blue")]
        public string Color { get { return (string)this["Color"]; } set { this["Color"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string stringID { get { return (string)this["stringID"]; } set { this["stringID"] = value; } }
        /// <summary>
        /// Only the default lives here; a user-scoped value saved with Save overrides it for this
        /// user on later runs.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("http://127.0.0.1:8731/SightMaxWebService.svc/")]
        public string WebServiceURL { get { return (string)this["WebServiceURL"]; } set { this["WebServiceURL"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string OperatorLogin { get { return (string)this["OperatorLogin"]; } set { this["OperatorLogin"] = value; } }
        /// <summary>
        /// AwayTimeout is stored as a string, so callers must parse it themselves; the default text
        /// is 300, and a non-numeric saved value is not rejected here.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("300")]
        public string AwayTimeout { get { return (string)this["AwayTimeout"]; } set { this["AwayTimeout"] = value; } }
        [UserScopedSetting, DefaultSettingValue("")]
        public string Account { get { return (string)this["Account"]; } set { this["Account"] = value; } }
        /// <summary>
        /// Booleans are declared with the strings True and False, which the bool converter parses;
        /// the (bool) cast then unboxes the stored value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowOnlineOpsOnly { get { return (bool)this["ShowOnlineOpsOnly"]; } set { this["ShowOnlineOpsOnly"] = value; } }
        /// <summary>
        /// ShowOnlineOpsOnly and ShowAvailOpsOnly are stored separately, and this class lets both
        /// be True at once.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowAvailOpsOnly { get { return (bool)this["ShowAvailOpsOnly"]; } set { this["ShowAvailOpsOnly"] = value; } }
        /// <summary>
        /// Assigning any property goes through the base indexer, which raises the cancellable
        /// SettingChanging event and then PropertyChanged, so bound controls see the new value.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SavePassword { get { return (bool)this["SavePassword"]; } set { this["SavePassword"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool WhiteBoxVersion { get { return (bool)this["WhiteBoxVersion"]; } set { this["WhiteBoxVersion"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool LangBeta { get { return (bool)this["LangBeta"]; } set { this["LangBeta"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool CannedRespNotify { get { return (bool)this["CannedRespNotify"]; } set { this["CannedRespNotify"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool AutoAcceptChat { get { return (bool)this["AutoAcceptChat"]; } set { this["AutoAcceptChat"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DisableVirtualEarth { get { return (bool)this["DisableVirtualEarth"]; } set { this["DisableVirtualEarth"] = value; } }
        /// <summary>
        /// DisableHisotricalChatLookup uses this spelling in both the property and the key. The
        /// stored name follows the property, so renaming it would leave values saved under this
        /// spelling unread.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool DisableHisotricalChatLookup { get { return (bool)this["DisableHisotricalChatLookup"]; } set { this["DisableHisotricalChatLookup"] = value; } }
        /// <summary>
        /// Defaults False while LingerChats defaults True; the two are separate values, and nothing
        /// here makes one depend on the other.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool OnlyLingerMyEndedChats { get { return (bool)this["OnlyLingerMyEndedChats"]; } set { this["OnlyLingerMyEndedChats"] = value; } }
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool EnableAnimation { get { return (bool)this["EnableAnimation"]; } set { this["EnableAnimation"] = value; } }
        /// <summary>
        /// ShowSplashScreen through UseRingbackOnUnacceptedChats all default True.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowSplashScreen { get { return (bool)this["ShowSplashScreen"]; } set { this["ShowSplashScreen"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool DockingEnabled { get { return (bool)this["DockingEnabled"]; } set { this["DockingEnabled"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool LingerChats { get { return (bool)this["LingerChats"]; } set { this["LingerChats"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool SpellCheckChatSegments { get { return (bool)this["SpellCheckChatSegments"]; } set { this["SpellCheckChatSegments"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool SpellCheckIMSegments { get { return (bool)this["SpellCheckIMSegments"]; } set { this["SpellCheckIMSegments"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool MinimizeOnClose { get { return (bool)this["MinimizeOnClose"]; } set { this["MinimizeOnClose"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseRingbackOnUnacceptedChats { get { return (bool)this["UseRingbackOnUnacceptedChats"]; } set { this["UseRingbackOnUnacceptedChats"] = value; } }
        /// <summary>
        /// Notification flags come in sound, window and flash triples per event, thirteen triples
        /// in all, each defaulting True. NewVisitor and NewChatReq spell the middle member Window
        /// and the rest use Wnd, and the key strings follow that spelling.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool NewVisitorSound { get { return (bool)this["NewVisitorSound"]; } set { this["NewVisitorSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool NewVisitorWindow { get { return (bool)this["NewVisitorWindow"]; } set { this["NewVisitorWindow"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool NewVisitorFlash { get { return (bool)this["NewVisitorFlash"]; } set { this["NewVisitorFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool NewChatReqSound { get { return (bool)this["NewChatReqSound"]; } set { this["NewChatReqSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool NewChatReqWindow { get { return (bool)this["NewChatReqWindow"]; } set { this["NewChatReqWindow"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool NewChatReqFlash { get { return (bool)this["NewChatReqFlash"]; } set { this["NewChatReqFlash"] = value; } }
        /// <summary>
        /// ChatReqAccpt keeps its abbreviated spelling in both the property name and the key, which
        /// must stay identical for the value to be found.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatReqAccptSound { get { return (bool)this["ChatReqAccptSound"]; } set { this["ChatReqAccptSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatReqAccptWnd { get { return (bool)this["ChatReqAccptWnd"]; } set { this["ChatReqAccptWnd"] = value; } }
        /// <summary>
        /// If a key string and its property name ever differ, the indexer throws
        /// SettingsPropertyNotFoundException at run time rather than failing at compile time.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatReqAccptFlash { get { return (bool)this["ChatReqAccptFlash"]; } set { this["ChatReqAccptFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatSegmentSound { get { return (bool)this["ChatSegmentSound"]; } set { this["ChatSegmentSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatSegmentWnd { get { return (bool)this["ChatSegmentWnd"]; } set { this["ChatSegmentWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatSegmentFlash { get { return (bool)this["ChatSegmentFlash"]; } set { this["ChatSegmentFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorJoinSound { get { return (bool)this["OperatorJoinSound"]; } set { this["OperatorJoinSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorJoinWnd { get { return (bool)this["OperatorJoinWnd"]; } set { this["OperatorJoinWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorJoinFlash { get { return (bool)this["OperatorJoinFlash"]; } set { this["OperatorJoinFlash"] = value; } }
        /// <summary>
        /// Each triple is three independent settings: turning one member off does not change the
        /// other two, and no property derives one from another.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CoachJoinChatSound { get { return (bool)this["CoachJoinChatSound"]; } set { this["CoachJoinChatSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CoachJoinChatWnd { get { return (bool)this["CoachJoinChatWnd"]; } set { this["CoachJoinChatWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool CoachJoinChatFlash { get { return (bool)this["CoachJoinChatFlash"]; } set { this["CoachJoinChatFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorLeavesChatSound { get { return (bool)this["OperatorLeavesChatSound"]; } set { this["OperatorLeavesChatSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorLeavesChatWnd { get { return (bool)this["OperatorLeavesChatWnd"]; } set { this["OperatorLeavesChatWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorLeavesChatFlash { get { return (bool)this["OperatorLeavesChatFlash"]; } set { this["OperatorLeavesChatFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatEndedSound { get { return (bool)this["ChatEndedSound"]; } set { this["ChatEndedSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatEndedWnd { get { return (bool)this["ChatEndedWnd"]; } set { this["ChatEndedWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatEndedFlash { get { return (bool)this["ChatEndedFlash"]; } set { this["ChatEndedFlash"] = value; } }
        /// <summary>
        /// Transfers are split into ToOrFromMe and ToOrFromOthers, each with its own triple, so the
        /// two kinds can be switched independently.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatTransferToOrFromMeSound { get { return (bool)this["ChatTransferToOrFromMeSound"]; } set { this["ChatTransferToOrFromMeSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatTransferToOrFromMeWnd { get { return (bool)this["ChatTransferToOrFromMeWnd"]; } set { this["ChatTransferToOrFromMeWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatTransferToOrFromMeFlash { get { return (bool)this["ChatTransferToOrFromMeFlash"]; } set { this["ChatTransferToOrFromMeFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatTransferToOrFromOthersSound { get { return (bool)this["ChatTransferToOrFromOthersSound"]; } set { this["ChatTransferToOrFromOthersSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatTransferToOrFromOthersWnd { get { return (bool)this["ChatTransferToOrFromOthersWnd"]; } set { this["ChatTransferToOrFromOthersWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ChatTransferToOrFromOthersFlash { get { return (bool)this["ChatTransferToOrFromOthersFlash"]; } set { this["ChatTransferToOrFromOthersFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorStatusSound { get { return (bool)this["OperatorStatusSound"]; } set { this["OperatorStatusSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorStatusWnd { get { return (bool)this["OperatorStatusWnd"]; } set { this["OperatorStatusWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorStatusFlash { get { return (bool)this["OperatorStatusFlash"]; } set { this["OperatorStatusFlash"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorIMSound { get { return (bool)this["OperatorIMSound"]; } set { this["OperatorIMSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorIMWnd { get { return (bool)this["OperatorIMWnd"]; } set { this["OperatorIMWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool OperatorIMFlash { get { return (bool)this["OperatorIMFlash"]; } set { this["OperatorIMFlash"] = value; } }
        /// <summary>
        /// QueueStatus closes the run of triples; the settings after it are integers and layout
        /// values.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool QueueStatusSound { get { return (bool)this["QueueStatusSound"]; } set { this["QueueStatusSound"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool QueueStatusWnd { get { return (bool)this["QueueStatusWnd"]; } set { this["QueueStatusWnd"] = value; } }
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool QueueStatusFlash { get { return (bool)this["QueueStatusFlash"]; } set { this["QueueStatusFlash"] = value; } }
        /// <summary>
        /// Read against BindableGuiChatOrRequest.CheckPriorityChange(nMedium, nHigh), which
        /// compares whole seconds using strict less-than. With 30 and 60, a request waiting 45
        /// seconds is level 1, and at 60 seconds it becomes level 2.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("30")]
        public int PriorityRequestMedium { get { return (int)this["PriorityRequestMedium"]; } set { this["PriorityRequestMedium"] = value; } }
        /// <summary>
        /// High must exceed Medium for level 1 to exist in that check. If Medium were 60 and High
        /// 30, any wait below 60 is level 0 and anything from 60 up is level 2.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("60")]
        public int PriorityRequestHigh { get { return (int)this["PriorityRequestHigh"]; } set { this["PriorityRequestHigh"] = value; } }
        /// <summary>
        /// Chat thresholds default to double the request ones: a chat running 90 seconds is level 1
        /// (60 ≤ 90 &lt; 120), and one running 120 seconds is level 2.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("60")]
        public int PriorityChatMedium { get { return (int)this["PriorityChatMedium"]; } set { this["PriorityChatMedium"] = value; } }
        [UserScopedSetting, DefaultSettingValue("120")]
        public int PriorityChatHigh { get { return (int)this["PriorityChatHigh"]; } set { this["PriorityChatHigh"] = value; } }
        /// <summary>
        /// UpdateFrequency is an int defaulting to 2; this class attaches no unit to it.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public int UpdateFrequency { get { return (int)this["UpdateFrequency"]; } set { this["UpdateFrequency"] = value; } }
        /// <summary>
        /// The default string "1024, 768" is parsed by the Size type converter into width 1024 and
        /// height 768; a saved value replaces it after Save.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1024, 768")]
        public System.Drawing.Size MainFormSize { get { return (System.Drawing.Size)this["MainFormSize"]; } set { this["MainFormSize"] = value; } }
        /// <summary>
        /// The default is the enum name Normal, converted by the enum converter; a saved Minimized
        /// or Maximized value comes back unchanged on the next run.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Normal")]
        public System.Windows.Forms.FormWindowState WindowState { get { return (System.Windows.Forms.FormWindowState)this["WindowState"]; } set { this["WindowState"] = value; } }
    }
}
