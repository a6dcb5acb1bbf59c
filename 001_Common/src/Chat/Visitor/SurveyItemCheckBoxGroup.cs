/*
 * Survey item that shows a bold heading label followed by one check box for each entry of its
 * CheckBoxes collection, all in a single table cell spanning two columns. It keeps a reference to
 * the SurveyItemCollection that holds it. Delete, MoveUp and MoveDown change that collection
 * directly, so the parent passed in must be the collection the item actually lives in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web.UI.WebControls;
using System.ComponentModel;

namespace FenvaLio.SightMax.Chat.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemCheckBoxGroup  : SurveyItemBase,IExtensibleDataObject
    {
        #region Private Declarations

        private string _toolTip;
        private bool _isRequired;
        /// <summary>
        /// Created empty by the constructor; Render casts each element to SurveyItemGroupCheckBox,
        /// so only that type can be enumerated here.
        /// </summary>
        private SurveyItemCheckBoxChildCollection _checkBoxes;
        private SurveyItemCollection _parent;
        private SurveyItemType _type;

        #endregion

         #region Constructors

        public SurveyItemCheckBoxGroup(SurveyItemCollection parent, int dataBaseID, string label, string toolTip, bool isRequired)
            : base(dataBaseID, label)
        {
            _parent = parent;
            _toolTip = toolTip;
            _isRequired = isRequired;
            _checkBoxes = new SurveyItemCheckBoxChildCollection();
        }
        #endregion

        #region Public Properties

        [DataMember(IsRequired = true)]
        public override SurveyItemType Type
        {
            // The getter always returns CheckBoxGroup, whatever was assigned, so the serialized
            // type tag is fixed for this class.
            get { return SurveyItemType.CheckBoxGroup; }
            set { _type = value; }
        }

        [DataMember(IsRequired = true)]
        public SurveyItemCheckBoxChildCollection CheckBoxes
        {
            get { return _checkBoxes; }
            private set { _checkBoxes = value; }
        }

        [DataMember(IsRequired = true)]
        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        [DataMember(IsRequired = true)]
        public bool IsRequired
        {
            get { return _isRequired; }
            set { _isRequired = value; }
        }
        #endregion

        #region Public Methods

        public override void Render(Table table, ref int controlID, bool setDefaultValue)
        {
            // create the label
            Label lbl = new Label();
            lbl.Style.Add("font-family", "Arial, helvetica, 'sans serif'");

            lbl.Style.Add("font-size", "9pt");


            // The br and b tags in Text put the heading on its own bold line.
            lbl.Text = "<br><b>" + Label + "</b><br>";
            lbl.Attributes.Add("title", ToolTip);
            // The heading takes the first ID from the shared counter and each box the next:
            // starting at 5 with two boxes gives FenvaLio5, FenvaLio6 and FenvaLio7, and the
            // counter ends at 8.
            lbl.ID = GetControlID(ref controlID);
            TableCell cell = new TableCell();
            cell.ColumnSpan = 2;           
            cell.Controls.Add(lbl);

            // loop over the check boxes
            foreach (SurveyItemGroupCheckBox checkBox in this.CheckBoxes)
            {
                
                // create the check box
                CheckBox chk = new CheckBox();                
                chk.Style.Add("font-family", "Arial, helvetica, 'sans serif'");
                chk.Style.Add("font-size", "9pt");
                chk.Style.Add("margin-left", "10px");
                // The trailing br puts each box on its own line inside the one cell.
                chk.Text = checkBox.Label + "<br>";
                // The checked state is copied from the item only when defaults are asked for;
                // otherwise the box renders unchecked.
                if (setDefaultValue)
                {
                chk.Checked = checkBox.IsChecked;
                }
                chk.Attributes.Add("title", checkBox.ToolTip);
                
                chk.ID = GetControlID(ref controlID);
                cell.Controls.Add(chk);
            }
           
            TableRow row2 = new TableRow();           
            row2.Cells.Add(cell);
            table.Rows.Add(row2);
        }

        public override void Delete()
        {
            _parent.Remove(this);
        }

        public override void MoveDown()
        {
            try
            {
                // Removal shrinks the list by one, so an index equal to the new Count means the
                // item was last; it is appended again and keeps its place. Otherwise it goes one
                // slot later: moving B in [A, B, C] gives [A, C, B].
                int currentIndex = _parent.IndexOf(this);
                _parent.Remove(this);

                if (currentIndex >= _parent.Count)
                {
                    _parent.Add(this);
                }
                else
                {
                    _parent.Insert(currentIndex + 1, this);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override void MoveUp()
        {
            try
            {
                // Removing and reinserting moves the item: a first item goes back to 0 and stays
                // first; a last item lands at Count - 1, one place earlier; any other item goes to
                // index - 1, so B in [A, B, C] gives [B, A, C].
                int currentIndex = _parent.IndexOf(this);
                _parent.Remove(this);

                if (currentIndex == 0)
                {
                    _parent.Insert(0, this);
                }
                else if (currentIndex >= _parent.Count)
                {
                    // insert before the thank you
                    _parent.Insert(_parent.Count - 1, this);
                }
                else
                {
                    _parent.Insert(currentIndex - 1, this);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region IExtensibleDataObject Members
        /// <summary>
        /// Holds incoming data members the contract does not know, so they survive a round trip;
        /// the backing field is left out of binary serialization.
        /// </summary>
        [Browsable(false)]
        [field: NonSerialized]
        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
        #endregion
    }
}
