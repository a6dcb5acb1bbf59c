using System;
using System.Collections.Generic;

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Runtime.Serialization;

namespace FenvaLio.SightMax.Chat.Visitor
{
    [DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
    [Serializable]
    public class SurveyItemRadioButton : SurveyItemBase, IExtensibleDataObject
    {
        /// <summary>
        /// Read by the group's Render, which sets each radio's Checked from it when defaults are
        /// requested.
        /// </summary>
        private bool _isChecked;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SurveyItemRadioButton"/> is checked.
        /// </summary>
        /// <value><c>true</c> if checked; otherwise, <c>false</c>.</value>
        [DataMember (IsRequired=true)]
        public bool IsChecked { get { return _isChecked; } set { _isChecked = value; } }

        /// <summary>
        /// Not a data member, so it is null on a DataContractSerializer copy until set. Delete and
        /// the Move methods need it.
        /// </summary>
        private SurveyItemRadioButtonGroup _parentGroup;

        /// <summary>
        /// Gets or sets the parent radio button group.
        /// </summary>
        /// <value>The parent group.</value>
        public SurveyItemRadioButtonGroup Parent { get { return _parentGroup; } set { _parentGroup = value; } }

        /// <summary>
        /// Type always reports RadioButton; a value assigned to it does not change what the getter
        /// returns.
        /// </summary>
        private SurveyItemType _type;

        /// <summary>
        /// Gets or sets the type of the item.
        /// </summary>
        /// <value>The type.</value>
        [DataMember (IsRequired=true)]
        public override SurveyItemType Type { get { return SurveyItemType.RadioButton; } set { _type = value; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="SurveyItemRadioButton"/> class.
        /// </summary>
        /// <param name="parentGroup">The parent group.</param>
        /// <param name="dataBaseID">The data base ID.</param>
        /// <param name="label">The text of the radio button that the visitor must choose.</param>
        /// <param name="isChecked">if set to <c>true</c> [is checked] or not.</param>
        public SurveyItemRadioButton (SurveyItemRadioButtonGroup parentGroup, int dataBaseID, string label, bool isChecked)
            : base(dataBaseID, label)
        {
              // Only records the group. The button is not added to the group's RadioButtons here,
              // and it must be in that list before MoveDown or MoveUp are used.
              _parentGroup = parentGroup;
              _isChecked = isChecked;
        }

        /// <summary>
        /// Renders the radio button survey item onto the survey table object.
        /// </summary>
        /// <param name="table">The table.</param>
        public override void Render(Table table, ref int controlID, bool setDefaultValue)
        {
            // no need, the parent radio button group will render each radio button.
        }

        /// <summary>
        /// Deletes the current item.
        /// </summary>
        public override void Delete()
        {
            // Matches on DataBaseID, so the first button sharing this ID is removed, even if it is
            // another instance.
            SurveyItemRadioButtonCollection col = Parent.RadioButtons;
            foreach (SurveyItemRadioButton item in col)
            {
                if (DataBaseID == item.DataBaseID)
                {
                    int index = col.IndexOf(item);
                    col.Remove(item);
                    // Required: the enumerator comes from the inner List and throws
                    // InvalidOperationException on the next step after Remove.
                    break;
                }
            }
        }

        /// <summary>
        /// Causes this item to move down in the list
        /// </summary>
        public override void MoveDown()
        {
            try
            {
                // With [A,B,C], moving A gives [B,A,C]. The last button is appended again and
                // stays last.
                int indexOfThis = _parentGroup.RadioButtons.IndexOf(this);
                _parentGroup.RadioButtons.Remove(this);

                if (indexOfThis >= _parentGroup.RadioButtons.Count)
                {
                    _parentGroup.RadioButtons.Add(this);
                }
                else
                {
                    _parentGroup.RadioButtons.Insert(indexOfThis + 1, this);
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
                // With [A,B,C], moving C gives [A,C,B]. The first button is put back at 0 and does
                // not move.
                int indexOfThis = _parentGroup.RadioButtons.IndexOf(this);
                _parentGroup.RadioButtons.Remove(this);

                if (indexOfThis == 0)
                {
                    _parentGroup.RadioButtons.Insert(0, this);
                }
                else if (indexOfThis >= _parentGroup.RadioButtons.Count)
                {
                    _parentGroup.RadioButtons.Insert(_parentGroup.RadioButtons.Count - 1, this);
                }
                else
                {
                    _parentGroup.RadioButtons.Insert(indexOfThis - 1, this);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        [System.ComponentModel.Browsable(false)]
        [field: NonSerialized]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get;
            set;
        }
    }
}
