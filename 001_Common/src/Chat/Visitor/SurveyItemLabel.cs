/*
 * Survey item that renders only its label text as a full-width table row, with no input control.
 * It holds its parent SurveyItemCollection, and Delete, MoveUp and MoveDown reorder that
 * collection in place, so the parent given must be the one that contains the item.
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
    public class SurveyItemLabel : SurveyItemBase , IExtensibleDataObject
    {
         #region Private Declarations

        private SurveyItemCollection _parent;
        private SurveyItemType _type;

        #endregion

        #region Constructors

        public SurveyItemLabel(SurveyItemCollection parent, int dataBaseID, string label)
            : base(dataBaseID, label)
        {
            _parent = parent;
        }
        #endregion
        #region Public Methods
        public override void Render(Table table, ref int controlID, bool setDefaultValue)
        {
            // create the label
            Label lbl = new Label();
            lbl.Style.Add("font-family", "Arial, helvetica, 'sans serif'");

            lbl.Style.Add("font-size", "9pt");


            // The label text is used as is, with no heading markup around it.
            lbl.Text = Label;
            // Takes one ID from the shared counter, so after this call the caller's controlID has
            // moved on by exactly one.
            lbl.ID = GetControlID(ref controlID);
            TableCell cell = new TableCell();
            cell.ColumnSpan = 2;           
            cell.Controls.Add(lbl);
            TableRow row = new TableRow();
            row.Cells.Add(cell);
            table.Rows.Add(row);
        }

        public override void Delete()
        {
            _parent.Remove(this);
        }

        public override void MoveDown()
        {
            try
            {
                // If the item was last, its index equals Count after removal and it is appended,
                // keeping its place; in [A, B] moving A gives index 0, below Count 1, so it is
                // inserted at 1: [B, A].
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
                // Removal followed by insertion at index - 1 moves the item up one place; at index
                // 0 it goes back where it was. In [A, B], moving B gives index 1, not below Count
                // 1, so it goes to Count - 1 = 0: [B, A].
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
            catch(Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region Public Properties

        [DataMember(IsRequired = true)]
        public override SurveyItemType Type
        {
            // The getter always yields Label, so the type tag in serialized data is fixed for this
            // class.
            get { return SurveyItemType.Label; }
            set { _type = value; }
        }

        /// <summary>
        /// Keeps unknown data members across a data contract round trip and is left out of binary
        /// serialization.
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
