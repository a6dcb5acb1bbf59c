using System;
using System.Web.UI.WebControls;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemTextArea : SurveyItemBase, IExtensibleDataObject
    {
        #region Member Variables
        private string _value;
        private bool _isRequired;
        private string _toolTip;
        /// <summary>
        /// Not a data member; Delete and the Move methods need it set.
        /// </summary>
        private SurveyItemCollection _parent;
        private SurveyItemType _type;
        #endregion

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="parent">Parent Survey Item Collection that this object resides in.</param>
        /// <param name="dataBaseID">Survey Item Database ID</param>
        /// <param name="label">Survey Item Label.</param>
        /// <param name="value">Scheduled Survey Item Data Value.  Visible Default Value when this item has been displayed.</param>
        public SurveyItemTextArea(SurveyItemCollection parent, int dataBaseID, string label, string value, bool isRequired, string toolTip)
            : base(dataBaseID, label)
        {
            _parent = parent;
            _value = value;
            _isRequired = isRequired;
            _toolTip = toolTip;
        }

        /// <summary>
        /// Rendering Logic to represent itself, as a TextArea inside the specified table.
        /// </summary>
        /// <param name="table">Table where logic will render this SurveyItem.</param>
        /// <param name="controlID">Visitor Paged Rendering Control ID.</param>
        /// <param name="setDefaultValue">Set the rendered item's text to what is stored.</param>
        public override void Render(Table table, ref int controlID, bool setDefaultValue)
        {
            Label rendererLabel = new Label();
            rendererLabel.Style.Add("font-family", "Arial, helvetica, 'sans serif'");
            rendererLabel.Style.Add("font-size", "9pt");
            // A trailing * on the caption marks a required item. The <br> puts the box on the next
            // line because Label.Text is written as markup.
            rendererLabel.Text = (IsRequired ? Label + "*" : Label) + "<br>";
            rendererLabel.Attributes.Add("title", ToolTip);
            // The caption's ID is drawn before the box's, so the box always takes the later of the
            // two IDs.
            rendererLabel.ID = GetControlID(ref controlID);

            TextBox textbox = new TextBox();
            // A four-row, 38-column multi-line box.
            textbox.Rows = 4;
            textbox.Columns = 38;
            textbox.TextMode = TextBoxMode.MultiLine;
            // The stored Value is prefilled only when setDefaultValue is true.
            if (setDefaultValue)
                textbox.Text = Value;
            textbox.Attributes.Add("title", ToolTip);
            // Set before the validator below reads it through ControlToValidate.
            textbox.ID = GetControlID(ref controlID);

            TableCell tableCell = new TableCell();
            tableCell.ColumnSpan = 2;
            tableCell.Controls.Add(rendererLabel);
            tableCell.Controls.Add(textbox);
            if (IsRequired)
            {
                RequiredFieldValidator requiredFieldValidator = new RequiredFieldValidator();
                requiredFieldValidator.ControlToValidate = textbox.ID;
                requiredFieldValidator.ErrorMessage = " *";
                requiredFieldValidator.ForeColor = System.Drawing.Color.Red;
                // The check fails while the text still equals InitialValue, so submitting the
                // stored default unchanged counts as no answer. For example, with a Value of
                // "none", leaving "none" in the box fails.
                requiredFieldValidator.InitialValue = Value;
                tableCell.Controls.Add(requiredFieldValidator);
            }

            TableRow tableRow = new TableRow();
            tableRow.Cells.Add(tableCell);
            table.Rows.Add(tableRow);
        }

        /// <summary>
        /// Deletes this item from the collection.
        /// </summary>
        public override void Delete()
        {
            _parent.Remove(this);
        }

        /// <summary>
        /// Moves this item down one from its current position in collection.
        /// </summary>
        public override void MoveDown()
        {
            try
            {
                // With [A,B,C], moving A gives [B,A,C]. The last item is appended again and stays
                // last.
                int index = _parent.IndexOf(this);
                _parent.Remove(this);

                if (index >= _parent.Count)
                    _parent.Add(this);
                else
                    _parent.Insert(index + 1, this);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Moves this item up one from its current position in collection.
        /// </summary>
        public override void MoveUp()
        {
            try
            {
                // With [A,B,C], moving C gives [A,C,B]. The first item stays at 0.
                int index = _parent.IndexOf(this);
                _parent.Remove(this);

                if (index == 0)
                    _parent.Insert(0, this);
                else if (index >= _parent.Count)
                    _parent.Insert(_parent.Count - 1, this);
                else
                    _parent.Insert(index - 1, this);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #region Data Contract Elements
        [DataMember(IsRequired = true)]
        public override SurveyItemType Type
        {
            // Always TextArea, whatever is assigned.
            get { return SurveyItemType.TextArea; }
            set { _type = value; }
        }

        [DataMember(IsRequired = true)]
        public string Value
        {
            // Serves both as the prefilled text and as the validator's InitialValue during Render.
            get { return _value; }
            set { _value = value; }
        }

        [DataMember(IsRequired = true)]
        public bool IsRequired
        {
            get { return _isRequired; }
            set { _isRequired = value; }
        }

        [DataMember(IsRequired = true)]
        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }
        #endregion

        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
