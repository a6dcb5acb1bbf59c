using System;
using System.Data;
using System.Collections;
using System.Web.Security;
using System.Net.NetworkInformation;
using System.Net;
using System.Net.Mail;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Website
{
    /// <summary>
    /// Summary description for Rule.
    /// </summary>

    [DataContract(Namespace = "FenvaLio.SightMax.Website")]
    [Serializable]
    public class RuleSharedData: IExtensibleDataObject
    {

        // Strings which relate to the Rule Tokens used in the rule engine.
        public const string EmailSplitter   = "%%";
        /// <summary>
        /// These are const, so their text is copied into every assembly that uses them. Changing a
        /// token means rebuilding all callers, or old and new text will both be in use.
        /// </summary>
        public const string c_ChatName = "{ChatName}";
        public const string c_IPAddress = "{IPAddress}";
        public const string c_LastChat = "{LastChat}";
        public const string c_HostName = "{HostName}";
        public const string c_NumberOfVisits = "{NumberOfVisits}";
        public const string c_NumberOfChats = "{NumberOfChats}";
        public const string c_NumberOfPages = "{NumberOfPages}";
        public const string c_TotalTimeOnSite = "{TotalTimeOnSite}";
        public const string c_GeoLocation = "{GeoLocation}";
        public const string c_Referrer = "{Referrer}";
        public const string c_Browser = "{Browser}";
        public const string c_PageHistory = "{PageHistory}";
        public const string c_SessionStartTime = "{SessionStartTime}";
        public const string c_SessionEndTime = "{SessionEndTime}";
        /// <summary>
        /// Here the constant name differs from the token text ("{HasChatRequestWaiting}"); search
        /// for the text when tracing where a token is replaced. The same holds for c_QueueState,
        /// c_VisitorEmail, c_TotalPages and c_LastOpToChat.
        /// </summary>
        public const string c_HasChatReq = "{HasChatRequestWaiting}";
        public const string c_HasActiveChat = "{HasActiveChat}";
        public const string c_Website = "{Website}";
        public const string c_Queue = "{Queue}";
        public const string c_QueueState = "{CallQueueState}";
        public const string c_QueryString = "{QueryString}";
        public const string c_Account = "{Account}";
        public const string c_CurrentPage = "{CurrentPage}";
        public const string c_VisitorEmail = "{VisitorEmailAddress}";
        /// <summary>
        /// "{TotalPagesVisited}" and "{NumberOfPages}" are separate tokens, so one is never matched
        /// by the other.
        /// </summary>
        public const string c_TotalPages = "{TotalPagesVisited}";
        public const string c_LastOpToChat = "{LastOperatorToChat}";



        #region Private member variables

        /// <summary>
        /// The Session ID.
        /// </summary>
        private Guid m_sessionID;

        /// <summary>
        /// Flags whether the rule has triggered or not.
        /// </summary>
        private bool m_triggered;

        /// <summary>
        /// The level to apply this level.
        /// </summary>
        private RuleLevel m_level;

        /// <summary>
        /// The name of this rule.
        /// </summary>
        private string m_RuleName;

        /// <summary>
        /// The predicate, this can be either a hard coded value, or a token.
        /// </summary>
        private string m_predicateActionValue;

        /// <summary>
        /// The subject, this can be either a token or null.
        /// </summary>
        private string m_subjectTriggerCondition;

        /// <summary>
        /// The trigger to apply.
        /// </summary>
        private RuleTrigger m_trigger;

        /// <summary>
        /// The acton to apply.
        /// </summary>
        private RuleAction m_action;

        /// <summary>
        /// Flags whetehr the rule should be applied or not if the user is not logged in.
        /// </summary>
        private bool m_triggerWhenNotLoggedIn;

        /// <summary>
        /// The database ID for this rule.
        /// </summary>
        private int m_id;

        /// <summary>
        /// The database ID of this level.
        /// </summary>
        private int m_levelID;

        /// <summary>
        /// The database ID of this Account
        /// </summary>
        private int m_accountID;

        /// <summary>
        /// Whether to alert the user.
        /// </summary>
        private bool _alertOp;

        /// <summary>
        /// Whether to fire only the once per session.
        /// </summary>
        private bool _fireOncePerSession;

        /// <summary>
        /// Whether this rule is enabled.
        /// </summary>
        private bool _enabled;
        #endregion
        #region Accessors

        /// <summary>
        /// Gets or sets the SessionID.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public Guid SessionID { get { return m_sessionID; } set { m_sessionID = value; } }

        /// <summary>
        /// Gets or sets a value indicating whether [triggered].
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public bool Triggered { get { return m_triggered; } set { m_triggered = value; } }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public RuleLevel Level { get { return m_level; } set { m_level = value; } }

        /// <summary>
        /// Gets or sets the name of the rule.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public string RuleName { get { return m_RuleName; } set { m_RuleName = value; } }

        /// <summary>
        /// Gets or sets the predicate action value.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public string PredicateActionValue { get { return m_predicateActionValue; } set { m_predicateActionValue = value; } }

        /// <summary>
        /// Gets or sets the subject trigger condition.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public string SubjectTriggerCondition { get { return m_subjectTriggerCondition; } set { m_subjectTriggerCondition = value; } }

        /// <summary>
        /// Gets or sets the trigger.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public RuleTrigger Trigger { get { return m_trigger; } set { m_trigger = value; } }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public RuleAction Action { get { return m_action; } set { m_action = value; } }

        /// <summary>
        /// Gets or sets whether to trigger when not logged in.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public bool TriggerWhenNotLoggedIn { get { return m_triggerWhenNotLoggedIn; } set { m_triggerWhenNotLoggedIn = value; } }

        /// <summary>
        /// Gets or sets the  database ID of this rule.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public int DatabaseID { get { return m_id; } set { m_id = value; } }

        /// <summary>
        /// Gets or sets the level for this rule.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public int LevelID { get { return m_levelID; } set { m_levelID = value; } }

        /// <summary>
        /// Gets or sets the account for this rule.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int AccountID { get { return m_accountID; } private set { m_accountID = value; } }

        /// <summary>
        /// Gets or sets whether to alert the operator.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public bool AlertOp { get { return _alertOp; } set { _alertOp = value; } }

        /// <summary>
        /// Gets or sets wheter to fire once per session.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public bool FireOncePerSession { get { return _fireOncePerSession; } set { _fireOncePerSession = value; } }

        /// <summary>
        /// Gets or sets wheter this rule is enabled or not.
        /// </summary>
        /// <value>The property value.</value>
        [DataMember(IsRequired = true)]
        public bool Enabled { get { return _enabled; } set { _enabled = value; } }

        #endregion
        #region Constructors

        /// <summary>
        /// Constructor for sharing live rules to other servers in the farm.
        /// </summary>
        /// <param name="level">RuleLevel - The page level.</param>
        /// <param name="name">string - The name of the rule.</param>
        /// <param name="predicatevalue">string - The text to set to the Action selected below.</param>
        /// <param name="subjectcondition">Subject - The Subject from below.</param>
        /// <param name="trigger">RuleTrigger - The type of trigger.</param>
        /// <param name="action">RuleAction - The type of action.</param>
        /// <param name="triggerWhenNotLoggedIn">bool - Whether to trigger the rule when the user is not logged in.</param>
        /// <param name="levelId">int - The database ID of the level.</param>
        /// <param name="AccountID">int - The database ID of the account.</param>
        /// <param name="fireoncepersession">bool - Whether to fire this rule once per session or not.</param>
        /// <param name="enabled">bool - Whether this rule is disabled or enabled.</param>
        public RuleSharedData(RuleLevel level, string name, string predicatevalue, string subjectcondition, RuleTrigger trigger, RuleAction action, bool triggerWhenNotLoggedIn, int levelId, int AccountID, bool fireoncepersession, bool enabled)
        {
            // Set the properties.
            m_level = level;
            // SessionID, Triggered, DatabaseID and AlertOp are not set here. They stay Guid.Empty,
            // false, 0 and false until assigned.
            m_RuleName = name;
            m_predicateActionValue = predicatevalue;
            m_subjectTriggerCondition = subjectcondition;
            m_trigger = trigger;
            m_action = action;
            m_triggerWhenNotLoggedIn = triggerWhenNotLoggedIn;
            m_levelID = levelId;
            // The AccountID setter is private. Outside this class, only this constructor or
            // deserialization can assign the account.
            m_accountID = AccountID;
            _fireOncePerSession = fireoncepersession;
            _enabled = enabled;
        }

        /// <summary>
        /// Used for serialising/de-serialising to transfer to child server
        /// </summary>
        public RuleSharedData()
        {

        }


        #endregion

        /// <summary>
        /// Every other member is IsRequired, so a message missing one fails to deserialize. Members
        /// this version does not know land here instead and are sent back on re-serialization.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            // The field: target puts NonSerialized on the backing field of this auto-property,
            // keeping it out of [Serializable] formatting; only the data contract path fills it.
            get;
            set;
        }
    }
}
