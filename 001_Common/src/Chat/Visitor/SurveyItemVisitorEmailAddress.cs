using System;
using System.Collections.Generic;

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.Serialization;
using System.Xml;

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// Text box item for the visitor's email address. In a pre- or post-chat survey it also renders
    /// a check box that offers to email a transcript of the chat.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemVisitorEmailAddress : SurveyItemTextBox
    {
        /// <summary>
        /// Decides whether Render adds the transcript check box row under the text box.
        /// </summary>
        [DataMember]
        private bool _isPreOrPostChatSurvey;

        private bool _sendEmailTranscript;

        private SurveyItemCollection _parent;

        private SurveyItemType _type;

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type.</value>
        [DataMember(IsRequired = true)]
        public override SurveyItemType Type { get { return SurveyItemType.VisitorEmailAddress; } set { _type = value; } }

        /// <summary>
        /// IsRequired means deserialization fails if a payload omits this member.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool SendEmailTranscript
        {
            get
            {
                return _sendEmailTranscript;
            }

            set
            {
                _sendEmailTranscript = value;
            }
        }

        public SurveyItemVisitorEmailAddress(SurveyItemCollection parent, int dataBaseID, string label, string value, bool isRequired, string toolTip, bool isPreOrPostChatSurvey)
            : base(parent, dataBaseID, label, value, isRequired, toolTip)
        {
            _parent = parent;
            _isPreOrPostChatSurvey = isPreOrPostChatSurvey;
            // The transcript option always starts cleared and is only turned on through the
            // property.
            _sendEmailTranscript = false;
        }

        public override void Render(Table table, ref int controlID, bool setDefaultValue)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading the file does not fetch external DTDs or entities it
            // refers to.
            doc.XmlResolver = null;
            // The file is loaded before base.Render, so a missing or malformed file throws before
            // the text box row is added to the table.
            doc.Load(AppDomain.CurrentDomain.BaseDirectory + "CustomVis.xml");
            // The base text box row is added first, so the check box row always lands below it.
            base.Render(table, ref controlID, setDefaultValue);

            if (_isPreOrPostChatSurvey)
            {
                // create the check box
                CheckBox emailTranscript = new CheckBox();
                emailTranscript.Style.Add("font-family", "Arial, helvetica, 'sans serif'");
                emailTranscript.Style.Add("font-size", "8pt");
                // The first EmailTranscript element supplies the caption. If the file has no such
                // element, the lookup yields null and this line throws.
                emailTranscript.Text = doc.GetElementsByTagName ("EmailTranscript")[0].InnerText.Trim();
                emailTranscript.Attributes.Add("title", "Send an email transcript of the chat");
                // controlID is passed by ref so the next item continues numbering from the value
                // this call leaves.
                emailTranscript.ID = this.GetControlID(ref controlID);

                // create the table cells that will house these controls
                TableCell cell1 = new TableCell();
                // cell1 stays empty as a spacer, so the check box sits in the second column.
                cell1.Height = 28;
                TableCell cell2 = new TableCell();
                cell2.Height = 28;

                // stick the controls in the cells
                cell2.Controls.Add(emailTranscript);

                // add the cells to the table
                TableRow row = new TableRow();
                row.Cells.Add(cell1);
                row.Cells.Add(cell2);
                row.VerticalAlign = VerticalAlign.Top;
                table.Rows.Add(row);
            }
        }

        /// <summary>
        /// Deletes the current item.
        /// </summary>
        public override void Delete()
        {
            // get the item out of its collection
            _parent.Remove(this);
        }

        /// <summary>
        /// Causes this item to move down in the list
        /// </summary>
        public override void MoveDown()
        {
            base.MoveDown();
        }

        /// <summary>
        /// Causes this item to move up in the list
        /// </summary>
        public override void MoveUp()
        {
            base.MoveUp();
        }

    }
}
