/*
 * Holds a survey's ID, type, description and item collection as a data contract, and can rebuild
 * itself as a deep copy. CreateCopyOfSurvey walks the items and tests each one's concrete type in
 * a fixed order. It then builds a fresh item of that type attached to the copy's collection,
 * recreating the members of check box and radio button groups with the new group as their parent.
 * An item whose type matches none of the tests is left out of the copy.
 */
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// A call queue's pre-chat, post-chat or offline survey and its items.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [System.Serializable]
    public class Survey : IExtensibleDataObject
    {
        public Survey(int databaseID, SurveyType type, string description)
        {
            DatabaseID = databaseID;
            Type = type;
            Description = description;
            // The item collection is created here and its setter is private, so the copy method
            // fills the copy's collection through this same instance.
            SurveyItems = new SurveyItemCollection();
        }

        [DataMember(IsRequired = true)]
        public int DatabaseID { get; set; }

        [DataMember(IsRequired = true)]
        public SurveyType Type { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public SurveyItemCollection SurveyItems { get; private set; }

        /// <summary>
        /// A deep copy: every item is rebuilt with the copy's item collection (or group) as its parent.
        /// </summary>
        public Survey CreateCopyOfSurvey()
        {
            Survey copy = new Survey(DatabaseID, Type, Description);
            // New items receive this collection as their parent, so they belong to the copy and
            // not to the source survey.
            SurveyItemCollection items = copy.SurveyItems;
            foreach (SurveyItemBase item in SurveyItems)
            {
                SurveyItemBase newItem = null;
                // The first matching type test wins, so if one item type derives from another, the
                // more specific test must stay earlier in the chain.
                if (item is SurveyItemVisitorEmailAddress)
                {
                    SurveyItemVisitorEmailAddress e = (SurveyItemVisitorEmailAddress)item;
                    // The last argument is true for every survey type except Offline and
                    // OfflinePreview; for example, copying an Offline survey passes false.
                    // SendEmailTranscript is not a constructor argument, so it is copied on the
                    // next line.
                    SurveyItemVisitorEmailAddress email = new SurveyItemVisitorEmailAddress(items, e.DataBaseID, e.Label, e.Value, e.IsRequired, e.ToolTip, Type != SurveyType.Offline && Type != SurveyType.OfflinePreview);
                    email.SendEmailTranscript = e.SendEmailTranscript;
                    newItem = email;
                }
                else if (item is SurveyItemVisitorName)
                {
                    SurveyItemVisitorName n = (SurveyItemVisitorName)item;
                    newItem = new SurveyItemVisitorName(items, n.DataBaseID, n.Label, n.Value, n.IsRequired, n.ToolTip);
                }
                else if (item is SurveyItemTextBox)
                {
                    SurveyItemTextBox t = (SurveyItemTextBox)item;
                    newItem = new SurveyItemTextBox(items, t.DataBaseID, t.Label, t.Value, t.IsRequired, t.ToolTip);
                }
                else if (item is SurveyItemTextArea)
                {
                    SurveyItemTextArea a = (SurveyItemTextArea)item;
                    newItem = new SurveyItemTextArea(items, a.DataBaseID, a.Label, a.Value, a.IsRequired, a.ToolTip);
                }
                else if (item is SurveyItemLabel)
                {
                    // Labels keep only their ID and label text; value, requirement and tooltip are
                    // not carried over.
                    newItem = new SurveyItemLabel(items, item.DataBaseID, item.Label);
                }
                else if (item is SurveyItemIndividualCheckBox)
                {
                    SurveyItemIndividualCheckBox c = (SurveyItemIndividualCheckBox)item;
                    newItem = new SurveyItemIndividualCheckBox(items, c.DataBaseID, c.Label, c.IsChecked, c.ToolTip);
                }
                else if (item is SurveyItemCheckBoxGroup)
                {
                    SurveyItemCheckBoxGroup g = (SurveyItemCheckBoxGroup)item;
                    // This group constructor takes the tooltip before IsRequired, while the radio
                    // button group constructor below takes IsRequired first.
                    SurveyItemCheckBoxGroup group = new SurveyItemCheckBoxGroup(items, g.DataBaseID, g.Label, g.ToolTip, g.IsRequired);
                    foreach (SurveyItemGroupCheckBox c in g.CheckBoxes)
                        group.CheckBoxes.Add(new SurveyItemGroupCheckBox(group, c.DataBaseID, c.Label, c.IsChecked, c.ToolTip));
                    newItem = group;
                }
                else if (item is SurveyItemRadioButtonGroup)
                {
                    SurveyItemRadioButtonGroup g = (SurveyItemRadioButtonGroup)item;
                    SurveyItemRadioButtonGroup group = new SurveyItemRadioButtonGroup(items, g.DataBaseID, g.Label, g.IsRequired, g.ToolTip);
                    foreach (SurveyItemRadioButton r in g.RadioButtons)
                        group.RadioButtons.Add(new SurveyItemRadioButton(group, r.DataBaseID, r.Label, r.IsChecked));
                    newItem = group;
                }
                // newItem is still null for any type not matched above, and such items are
                // skipped.
                if (null != newItem)
                    items.Add(newItem);
            }
            return copy;
        }

        [System.ComponentModel.Browsable(false)]
        [field: System.NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
