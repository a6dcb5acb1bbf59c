using System;
using System.Collections.Generic;

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemTextBox : SurveyItemBase, IExtensibleDataObject
    {
        #region Class Properties and Fields
        /// <summary>
        /// The value of the input box that was provided by the visitor.
        /// </summary>
        protected string _value;
        
        /// <summary>
        /// Gets or sets the value of the textbox.
        /// </summary>
        /// <value>The value.</value>
        [DataMember (IsRequired=true)]
        public string Value { get { return _value; } set { _value = value; } }
        /// <summary>
        /// States whether the value of the item is required or not.
        /// </summary>
        protected bool _isRequired;

        /// <summary>
        /// Gets or sets a value indicating whether this survey item value is required or not.
        /// </summary>
        /// <value><c>true</c> if required; otherwise, <c>false</c>.</value>
        [DataMember (IsRequired=true)]
        public bool IsRequired { get { return _isRequired; } set { _isRequired = value; } }

        /// <summary>
        /// The tool tip or hint associated with the question.
        /// </summary>
        protected string _toolTip;

        /// <summary>
        /// Gets or sets the tool tip to display next to the visitor survey item
        /// </summary>
        /// <value>The tool tip.</value>
        [DataMember(IsRequired = true)]
        public string ToolTip { get { return _toolTip; } set { _toolTip = value; } }

        /// <summary>
        /// Not a data member, so a DataContractSerializer copy has no parent until one is assigned.
        /// Delete and the Move methods dereference it.
        /// </summary>
        private SurveyItemCollection _parent;

        /// <summary>
        /// Type always reports TextBox; a value assigned to it does not change what the getter
        /// returns.
        /// </summary>
        private SurveyItemType _type;

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type.</value>
        [DataMember(IsRequired = true)]
        public override SurveyItemType Type { get { return SurveyItemType.TextBox; } set { _type = value; } }

        #endregion
        #region Constructors
        /// <summary>
        /// Default constructor for the class ensures that there is a parent SurveyItemCollection, the database id and the label for the item.
        /// </summary>
        /// <param name="parent">SurveyItemCollection - the parent item collection</param>
        /// <param name="dataBaseID">int - the databse of the item</param>
        /// <param name="label">string - the text of the item to display</param>
        /// <param name="value">the value of the survey item</param>
        /// <param name="isRequired">whether the value of the survey item is required or not</param>
        /// <param name="toolTip">the tool tip for the survey item</param>
        public SurveyItemTextBox (SurveyItemCollection parent, int dataBaseID, string label, string value, bool isRequired, string toolTip)
            : base(dataBaseID, label)
        {
            _parent = parent;
            _value = value;
            _isRequired = isRequired;
            _toolTip = toolTip;
        }

        #endregion
        #region Visitor Survey Item Interface

        /// <summary>
        /// Renders the current survey item onto the survey table object.
        /// </summary>
        /// <param name="table">The table.</param>
        public override void Render(Table table, ref int controlID, bool setDefaultValue)
        {
            // create the label
            Label label = new Label();
            label.Style.Add("font-family", "Arial, helvetica, 'sans serif'");
            label.Style.Add("font-size", "9pt");
            // A trailing * marks a required item. It is added only to the caption, never to the
            // stored Label.
            label.Text = IsRequired ? Label + "*" : Label;
            label.Attributes.Add("title", ToolTip);
            // The label's ID is drawn before the input's, so the input takes the later ID from the
            // shared counter.
            label.ID = this.GetControlID(ref controlID);

            // create the html input control, which is a regular input box (shortname says input and text but set type to 'text' so it's a regular box)
            HtmlInputText text = new HtmlInputText("text");
            // Prefilled only when setDefaultValue is true; otherwise the input starts empty.
            if (setDefaultValue)
            {
                text.Value = Value;
            }
            text.Attributes.Add("title", ToolTip);
            // Must be set before the validator below copies it into ControlToValidate.
            text.ID = this.GetControlID(ref controlID);

            // create the table cells that will house these controls
            TableCell cell1 = new TableCell();
            // Label and input sit in separate cells, which is why the one-cell items span two
            // columns.
            TableCell cell2 = new TableCell();

            // stick the controls in the cells
            cell1.Controls.Add(label);
            cell2.Controls.Add(text);

            //if the survey item is required then add a validator
            if (IsRequired)
            {
                RequiredFieldValidator textValidator = new RequiredFieldValidator();
                textValidator.ControlToValidate = text.ID;
                textValidator.ErrorMessage = " *";
                textValidator.ForeColor = System.Drawing.Color.Red;
                // The check fails while the input still holds InitialValue, so leaving the stored
                // default in place counts as no answer. For example, with a Value of "n/a", an
                // unchanged "n/a" fails.
                textValidator.InitialValue = Value;
                // Placed in the input's cell so the red * appears right after the box.
                cell2.Controls.Add(textValidator);
            }

            // add the cells to the table
            TableRow row = new TableRow();
            row.Cells.Add(cell1);
            row.Cells.Add(cell2);
            table.Rows.Add(row);
        }

        #endregion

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
            try
            {
                // With [A,B,C], moving A removes it, leaving [B,C], then inserts at 1, giving
                // [B,A,C]. An item that was last is appended and stays last.
                int indexOfThis = _parent.IndexOf(this);
                _parent.Remove(this);

                if (indexOfThis >= _parent.Count)
                {
                    _parent.Add(this);
                }
                else
                {
                    _parent.Insert(indexOfThis + 1, this);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Causes this item to move up in the list
        /// </summary>
        public override void MoveUp()
        {
            try
            {
                // With [A,B,C], moving C removes it, leaving two items, then inserts at Count - 1
                // = 1, giving [A,C,B]. Index 0 goes back to 0.
                int indexOfThis = _parent.IndexOf(this);
                _parent.Remove(this);

                if (indexOfThis == 0)
                {
                    _parent.Insert(0, this);
                }
                else if (indexOfThis >= _parent.Count)
                {
                    _parent.Insert(_parent.Count - 1, this);
                }
                else
                {
                    _parent.Insert(indexOfThis - 1, this);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Holds unknown members from a newer contract so they survive a DataContractSerializer
        /// round trip. It is kept out of [Serializable] output and hidden from designers.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }
}
