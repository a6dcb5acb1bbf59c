/*
 * Represents one checkbox within a checkbox group. It renders as a WebForms CheckBox in its own
 * table row and can remove or reorder itself within the parent group's CheckBoxes list. Delete,
 * MoveUp and MoveDown all reach that list through the parent group, so they need a non-null
 * parent. Type always reports CheckBox.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Web.UI;
using System.Web.UI.WebControls;

using System.Runtime.Serialization;
// some metods and client.exe define Type, can only use one or
// must fully qualify System.Type
using Type = System.Type;

namespace FenvaLio.SightMax.Chat.Visitor
{
    /// <summary>
    /// This class is a child of SurveyItemCheckBoxGroup, it represents
    /// one of the checkboxes in the collection that is contained in the 
    /// group parent.
    /// </summary>
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemGroupCheckBox : SurveyItemBase, IExtensibleDataObject
	{
        bool _isChecked;
        string _toolTip;

        SurveyItemCheckBoxGroup _parentGroup;
		/// <summary>
		/// Written by the Type setter but never read, because the Type getter does not consult it.
		/// </summary>
		SurveyItemType _type;
		
		public SurveyItemGroupCheckBox(SurveyItemCheckBoxGroup parentGroup, int dataBaseID, string label, bool isChecked, string toolTip)
			: base(dataBaseID, label)
		{
            _parentGroup = parentGroup;
            _isChecked = isChecked;
            _toolTip = toolTip;
        }

        [DataMember]
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
            }
        }

        [DataMember]
        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            private set
            {
                _toolTip = value;
            }
        }


        /// <summary>
        /// The setter only stores into _type, so deserializing or assigning a Type never changes
        /// the value reported.
        /// </summary>
        [DataMember]
        public override SurveyItemType Type
        {
            get
            {
                return SurveyItemType.CheckBox;
            }
            set
            {
                _type = value;
            }
        }

        public SurveyItemCheckBoxGroup Parent
		{
			get
			{
				return _parentGroup;
			}
			set
			{
				_parentGroup = value;
			}
		}

        /// <summary>
        /// Adds a single row whose one cell spans two columns. The cell holds the checkbox, with
        /// Label as its text and ToolTip as its title attribute. controlID is passed by reference
        /// to GetControlID, so any change made there carries over to the next item rendered.
        /// </summary>
        public override void Render(Table table, ref int controlID, bool setDefaultValue)
        {
            CheckBox oCheckBoxItem = new CheckBox();
            oCheckBoxItem.Style.Add("font-family", "Arial, helvetica, 'sans serif'");
            oCheckBoxItem.Style.Add("font-size", "9pt");
            oCheckBoxItem.Text = this.Label;

            // Without setDefaultValue the box starts unchecked, which is the CheckBox default.
            if (setDefaultValue)
                oCheckBoxItem.Checked = this.IsChecked;
            oCheckBoxItem.Attributes.Add("title", this.ToolTip);

            oCheckBoxItem.ID = this.GetControlID(ref controlID);

            TableCell nextCell = new TableCell();
            nextCell.ColumnSpan = 2;
            nextCell.Controls.Add(oCheckBoxItem);

            TableRow nextRow = new TableRow();
            nextRow.Cells.Add(nextCell);

            table.Rows.Add(nextRow);
        }

		/// <summary>
		/// Matches by DataBaseID, so a different instance with the same ID gets removed. The break
		/// is required because removing from a List inside foreach makes the next iteration step
		/// throw.
		/// </summary>
		public override void Delete()
		{
            SurveyItemCheckBoxChildCollection checkBoxes = Parent.CheckBoxes;
			foreach(SurveyItemGroupCheckBox oSurveyItemGroupCheckBox in checkBoxes)
			{
				if (DataBaseID == oSurveyItemGroupCheckBox.DataBaseID)
				{
					checkBoxes.Remove(oSurveyItemGroupCheckBox);
					break;
				}
			}
		}

		/// <summary>
		/// Removes this item, then reinserts it one place later. For [A, B, C], moving B gives [A,
		/// C, B]. Moving C removes it to give [A, B], then appends it back, leaving the order
		/// unchanged.
		/// </summary>
		public override void MoveDown()
		{
			try
			{
				int nIndexOfThis = _parentGroup.CheckBoxes.IndexOf(this);
				_parentGroup.CheckBoxes.Remove(this);
				if (nIndexOfThis >= _parentGroup.CheckBoxes.Count)
					_parentGroup.CheckBoxes.Add(this);
				else // add after item below itself
					_parentGroup.CheckBoxes.Insert(nIndexOfThis + 1, this);
			}
			catch(Exception oException)
			{
				throw oException;
			}
		}

		/// <summary>
		/// Removes this item, then reinserts it one place earlier. For [A, B, C], moving C inserts
		/// it at index 1 for [A, C, B], and moving B gives [B, A, C]. The first item is put back at
		/// index 0, so it stays first.
		/// </summary>
		public override void MoveUp()
		{
			try
			{
				int nIndexOfThis = _parentGroup.CheckBoxes.IndexOf(this);
				_parentGroup.CheckBoxes.Remove(this);
				if (nIndexOfThis == 0)
					_parentGroup.CheckBoxes.Insert(0, this);
				else if (nIndexOfThis >= _parentGroup.CheckBoxes.Count) // add it before the last item
					_parentGroup.CheckBoxes.Insert(_parentGroup.CheckBoxes.Count - 1, this);
				else // add before item above itself
					_parentGroup.CheckBoxes.Insert(nIndexOfThis - 1, this);
			}
			catch(Exception oException)
			{
				throw oException;
			}
		}

        // IExtensibleDataObject implementation
        #region IExtensibleDataObject Members
        [NonSerialized]
        ExtensionDataObject _extenisonDataObject;
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return _extenisonDataObject;
            }
            set
            {
                _extenisonDataObject = value;
            }
        }
        #endregion
	}
}
