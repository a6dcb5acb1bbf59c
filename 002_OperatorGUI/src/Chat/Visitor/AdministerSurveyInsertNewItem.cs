/*
 * Dialog for inserting a new survey item or editing an existing one, where the user chooses where
 * the item goes and what kind it is. The caller passes four things: the selected item's type,
 * whether that item is a sub item, an edit flag and the item itself. On Load the form disables the
 * three detail panels and enables the location choices that fit that selection; when editing, it
 * also prefills fields from the item. Checking a location enables the allowed item type buttons,
 * and checking a type button enables one detail panel and disables the others. Which panel is
 * enabled is the form's shared record of what is being built. Save validates only the enabled
 * panel and sets DialogResult to OK, after which the caller reads the Created properties, which
 * work out the type and sub-item status from that enabled panel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor
{
    /// <summary>
    /// Nothing is copied out of the controls on Save; the Created properties further down read the
    /// controls directly each time they are called.
    /// </summary>
    public class AdministerSurveyInsertNewItem : DevExpress.XtraEditors.XtraForm
    {
       
        /// <summary>
        /// Type of the item selected when the dialog opens. InitializeRadioButtons and the location
        /// handlers switch on it to decide which locations and item types are offered, and in edit
        /// mode Load makes it the only combo entry.
        /// </summary>
        private SurveyItemType _SelectedSurveyItemType;
        /// <summary>
        /// The selected item. InitializeRadioButtons casts it to the concrete class matching
        /// _SelectedSurveyItemType, so a mismatch ends in an InvalidCastException or, for the as
        /// casts, a NullReferenceException. In insert mode only the CheckBox sub-item path reads
        /// it.
        /// </summary>
        private SurveyItemBase _item;
        /// <summary>
        /// Read by InitializeRadioButtons only for CheckBox, and by the Above Selected handler for
        /// CheckBox and RadioButton, where it limits the new item to the matching child type.
        /// </summary>
        private bool _IsSelectedItemSubItem;
        /// <summary>
        /// In edit mode the location buttons stay disabled as InitializeComponent left them, the
        /// item type is fixed, and the fields are prefilled from _item.
        /// </summary>
        private bool _isEdit;

        /// <summary>
        /// InitializeComponent never assigns it, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.GroupControl groupBoxNewItemLocation;
        private DevExpress.XtraEditors.CheckEdit radioButtonNewLocationChildItem;
        private DevExpress.XtraEditors.CheckEdit radioButtonNewLocationAboveSelected;
        private DevExpress.XtraEditors.CheckEdit radioButtonNewLocationBottom;
        private DevExpress.XtraEditors.CheckEdit radioButtonNewLocationTop;
        private DevExpress.XtraEditors.GroupControl groupBoxItemType;
        private DevExpress.XtraEditors.CheckEdit radioButtonItemTypeCheckBoxChild;
        private DevExpress.XtraEditors.CheckEdit radioButtonItemTypeRadioButtonChild;
        private DevExpress.XtraEditors.CheckEdit radioButtonItemTypeStandard;
        private DevExpress.XtraEditors.GroupControl groupBoxStandardItem;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxStandardItemType;
        private DevExpress.XtraEditors.TextEdit textBoxStandardItemLabel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit textBoxStandardItemToolTip;
        private DevExpress.XtraEditors.TextEdit textBoxStandardItemDefaultValue;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.CheckEdit checkBoxStandardItemIsChecked;
        private DevExpress.XtraEditors.CheckEdit checkBoxStandardItemRequired;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.GroupControl groupBoxRadioButtonItem;
        private DevExpress.XtraEditors.CheckEdit checkBoxRadioButtonItemIsChecked;
        private DevExpress.XtraEditors.TextEdit textBoxRadioButtonItemLabel;
        private DevExpress.XtraEditors.GroupControl groupBoxCheckBoxItem;
        private DevExpress.XtraEditors.CheckEdit checkBoxCheckBoxItemIsChecked;
        private DevExpress.XtraEditors.TextEdit textBoxCheckBoxItemLabel;
        private DevExpress.XtraEditors.SimpleButton buttonSave;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;

        /// <summary>
        /// Used without arguments, _isEdit and _IsSelectedItemSubItem are false and _item is null,
        /// so Load never reads _item and shows only the insert layout for the default enum value.
        /// </summary>
        public AdministerSurveyInsertNewItem()
        {
            // Skinning is turned on before InitializeComponent builds the controls.
            DevExpress.Skins.SkinManager.EnableFormSkins();
            InitializeComponent();
        }

        /// <summary>
        /// Only captions change here; enabling and prefilling wait for Load, which first disables
        /// the three detail panels so that the handlers fired by prefilling can re-enable the right
        /// one.
        /// </summary>
        internal AdministerSurveyInsertNewItem(SurveyItemType selectedItemType, bool isSelectedItemSubItem, bool isEdit, SurveyItemBase item, Icon icon)
        {
            DevExpress.Skins.SkinManager.EnableFormSkins();
            InitializeComponent();
            // Reads icon.Size, so icon must not be null; the form gets its own Icon object built
            // from the caller's.
            this.Icon = new Icon(icon, icon.Size);
            this._SelectedSurveyItemType = selectedItemType;
            this._IsSelectedItemSubItem = isSelectedItemSubItem;
            this._isEdit = isEdit;
            this._item = item;
            // In edit mode the captions drop the word New; the fields themselves are filled later
            // by InitializeRadioButtons.
            if (_isEdit)
            {
                this.Text = "Edit Survey Item";
                this.groupBoxNewItemLocation.Text = "Item Location";
                this.groupBoxItemType.Text = "Item Type";
            }
        
        }

        /// <summary>
        /// Called once from Load. In insert mode it enables the location buttons allowed for the
        /// selected type. In edit mode it leaves them disabled, checks and locks one item type
        /// button, whose CheckedChanged handler enables the matching detail panel, and copies the
        /// item's values into that panel. Insert summary: None offers Top and Bottom. A top-level
        /// CheckBox, Label, TextArea and the three text box types offer Top, Bottom and Above. The
        /// two group types offer all four. A CheckBox sub item and RadioButton offer Above and Sub
        /// Item.
        /// </summary>
        private void InitializeRadioButtons()
        {
            switch(_SelectedSurveyItemType)
            {
                case SurveyItemType.None:
                    this.radioButtonNewLocationTop.Enabled = true;
                    this.radioButtonNewLocationBottom.Enabled = true;
                    this.radioButtonNewLocationAboveSelected.Enabled = false;
                    this.radioButtonNewLocationChildItem.Enabled = false;
                    break;
                case SurveyItemType.CheckBox:
                    // A CheckBox sub item is cast to SurveyItemGroupCheckBox and handled as a
                    // checkbox child, while a top-level CheckBox is edited through the standard
                    // panel as a SurveyItemIndividualCheckBox.
                    if (_IsSelectedItemSubItem)
                    {
                        // This direct cast runs in insert mode too, so _item must be a
                        // SurveyItemGroupCheckBox whenever this branch is reached.
                        SurveyItemGroupCheckBox checkBox = (SurveyItemGroupCheckBox)_item;
                        if (_isEdit)
                        {
                            // Setting Checked on the disabled child button still raises its
                            // CheckedChanged, which enables groupBoxCheckBoxItem so the prefilled
                            // label and checkbox can be edited.
                            this.radioButtonItemTypeCheckBoxChild.Enabled = false;
                            this.radioButtonItemTypeCheckBoxChild.Checked = true;
                            this.textBoxCheckBoxItemLabel.Text = checkBox.Label;
                            this.checkBoxCheckBoxItemIsChecked.Checked = checkBox.IsChecked;
                        }
                        else
                        {
                            this.radioButtonNewLocationTop.Enabled = false;
                            this.radioButtonNewLocationBottom.Enabled = false;
                            this.radioButtonNewLocationAboveSelected.Enabled = true;
                            this.radioButtonNewLocationChildItem.Enabled = true;
                        }
                    }
                    else if (_isEdit)
                    {
                        // Every type below follows the same edit pattern. It checks and locks
                        // Standard so its handler enables groupBoxStandardItem, then copies the
                        // fields that type carries; fields a type lacks keep their designer
                        // values.
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                        // The as cast yields null for any other class, so a top-level CheckBox
                        // item that is not a SurveyItemIndividualCheckBox fails here with a
                        // NullReferenceException.
                        this.checkBoxStandardItemIsChecked.Checked = (_item as SurveyItemIndividualCheckBox).IsChecked;
                        this.textBoxStandardItemToolTip.Text = (_item as SurveyItemIndividualCheckBox).ToolTip;
                    }
                    else
                    {
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = false;
                    }
                    break;
                case SurveyItemType.Label:
                    if (_isEdit)
                    {
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                    }
                    else
                    {
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = false;
                    }
                    break;
                case SurveyItemType.CheckBoxGroup:
                    if (_isEdit)
                    {
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                        this.textBoxStandardItemToolTip.Text = (_item as SurveyItemCheckBoxGroup).ToolTip;
                        this.checkBoxStandardItemRequired.Checked = (_item as SurveyItemCheckBoxGroup).IsRequired;
                    }
                    else
                    {
                        // The group types also offer Sub Item, which the Sub Item handler turns
                        // into the matching child item type.
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = true;
                    }
                    break;
                case SurveyItemType.RadioButtonGroup:
                    if (_isEdit)
                    {
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                        this.textBoxStandardItemToolTip.Text = (_item as SurveyItemRadioButtonGroup).ToolTip;
                        this.checkBoxStandardItemRequired.Checked = (_item as SurveyItemRadioButtonGroup).IsRequired;
                    }
                    else
                    {
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = true;
                    }
                    break;
                case SurveyItemType.TextArea:
                    if (_isEdit)
                    {
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                        this.textBoxStandardItemDefaultValue.Text = (_item as SurveyItemTextArea).Value;
                        this.checkBoxStandardItemRequired.Checked = (_item as SurveyItemTextArea).IsRequired;
                        this.textBoxStandardItemToolTip.Text = (_item as SurveyItemTextArea).ToolTip;
                    }
                    else
                    {
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = false;
                    }
                    break;
                case SurveyItemType.TextBox:
                    if (_isEdit)
                    {
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                        this.textBoxStandardItemDefaultValue.Text = (_item as SurveyItemTextBox).Value;
                        this.checkBoxStandardItemRequired.Checked = (_item as SurveyItemTextBox).IsRequired;
                        this.textBoxStandardItemToolTip.Text = (_item as SurveyItemTextBox).ToolTip;
                    }
                    else
                    {
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = false;
                    }
                    break;
                case SurveyItemType.VisitorEmailAddressTextBox:
                    if (_isEdit)
                    {
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                        this.textBoxStandardItemDefaultValue.Text = (_item as SurveyItemVisitorEmailAddress).Value;
                        this.checkBoxStandardItemRequired.Checked = (_item as SurveyItemVisitorEmailAddress).IsRequired;
                        this.textBoxStandardItemToolTip.Text = (_item as SurveyItemVisitorEmailAddress).ToolTip;
                    }
                    else
                    {
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = false;
                    }
                    break;
                case SurveyItemType.VisitorNameTextBox:
                    if (!_isEdit)
                    {
                        this.radioButtonNewLocationTop.Enabled = true;
                        this.radioButtonNewLocationBottom.Enabled = true;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = false;
                    }
                    else
                    {
                        this.radioButtonItemTypeStandard.Enabled = false;
                        this.radioButtonItemTypeStandard.Checked = true;
                        this.textBoxStandardItemLabel.Text = _item.Label;
                        this.textBoxStandardItemDefaultValue.Text = (_item as SurveyItemVisitorName).Value;
                        this.checkBoxStandardItemRequired.Checked = (_item as SurveyItemVisitorName).IsRequired;
                        this.textBoxStandardItemToolTip.Text = (_item as SurveyItemVisitorName).ToolTip;
                    }
                    break;
                // RadioButton is not split on _IsSelectedItemSubItem. When inserting it always
                // offers Above Selected and Sub Item, and when editing it always uses the radio
                // button child panel.
                case SurveyItemType.RadioButton:
                    if (!_isEdit)
                    {
                        this.radioButtonNewLocationTop.Enabled = false;
                        this.radioButtonNewLocationBottom.Enabled = false;
                        this.radioButtonNewLocationAboveSelected.Enabled = true;
                        this.radioButtonNewLocationChildItem.Enabled = true;
                    }
                    else
                    {
                        this.radioButtonItemTypeRadioButtonChild.Enabled = false;
                        this.radioButtonItemTypeRadioButtonChild.Checked = true;
                        this.textBoxRadioButtonItemLabel.Text = _item.Label;
                        // The as cast means _item must be a SurveyItemRadioButton here, or this
                        // line throws a NullReferenceException.
                        this.checkBoxRadioButtonItemIsChecked.Checked = (_item as SurveyItemRadioButton).IsChecked;
                    }
                    break;
                // Any other value leaves every location button disabled, so no insert position can
                // be chosen.
                default:
                    break;
            }
        }

        /// <summary>
        /// Top and Bottom place a top-level item, so only Standard is offered. Clearing a checked
        /// child button fires its handler, which disables all three detail panels; the user must
        /// then check Standard to enable groupBoxStandardItem.
        /// </summary>
        private void radioButtonNewLocationTop_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNewLocationTop.Checked)
            {
                this.radioButtonItemTypeStandard.Enabled = true;
                this.ClearAndDisableRadioButton(radioButtonItemTypeCheckBoxChild);
                this.ClearAndDisableRadioButton(radioButtonItemTypeRadioButtonChild);
            }
        }

        /// <summary>
        /// Same effect as the Top handler: Standard becomes available and both child types are
        /// cleared and disabled.
        /// </summary>
        private void radioButtonNewLocationBottom_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNewLocationBottom.Checked)
            {
                this.radioButtonItemTypeStandard.Enabled = true;
                ClearAndDisableRadioButton(radioButtonItemTypeCheckBoxChild);
                ClearAndDisableRadioButton(radioButtonItemTypeRadioButtonChild);
            }
        }

        /// <summary>
        /// Above a sub item, the new item is limited to the matching child type; above a top-level
        /// item only Standard is offered. Unchecking is ignored here, because the newly checked
        /// location button runs its own handler.
        /// </summary>
        private void radioButtonNewLocationAboveSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNewLocationAboveSelected.Checked)
            {
                if (_IsSelectedItemSubItem)
                {
                    // Only CheckBox and RadioButton are handled; for any other sub-item type the
                    // item type buttons are left as they were.
                    switch (_SelectedSurveyItemType)
                    {
                        case SurveyItemType.CheckBox:
                            this.radioButtonItemTypeCheckBoxChild.Enabled = true;
                            this.ClearAndDisableRadioButton(radioButtonItemTypeRadioButtonChild);
                            this.ClearAndDisableRadioButton(radioButtonItemTypeStandard);
                            break;
                        case SurveyItemType.RadioButton:
                            radioButtonItemTypeRadioButtonChild.Enabled = true;
                            ClearAndDisableRadioButton(radioButtonItemTypeCheckBoxChild);
                            ClearAndDisableRadioButton(radioButtonItemTypeStandard);
                            break;
                    }
                }
                else
                {
                    this.radioButtonItemTypeStandard.Enabled = true;
                    this.ClearAndDisableRadioButton(radioButtonItemTypeCheckBoxChild);
                    this.ClearAndDisableRadioButton(radioButtonItemTypeRadioButtonChild);
                }
            }
        }

        /// <summary>
        /// Offers the child type that belongs under the selected item: radio button children for
        /// RadioButtonGroup and RadioButton, checkbox children for CheckBoxGroup and CheckBox.
        /// TextArea, Label and unlisted types change nothing, leaving the item type buttons as they
        /// were.
        /// </summary>
        private void radioButtonNewLocationChildItem_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonNewLocationChildItem.Checked)
            {
                switch (_SelectedSurveyItemType)
                {
                    case SurveyItemType.TextArea:
                    case SurveyItemType.Label:
                        break;
                    case SurveyItemType.RadioButtonGroup:
                        this.radioButtonItemTypeRadioButtonChild.Enabled = true;
                        this.ClearAndDisableRadioButton(radioButtonItemTypeCheckBoxChild);
                        this.ClearAndDisableRadioButton(radioButtonItemTypeStandard);
                        break;
                    case SurveyItemType.CheckBoxGroup:
                        this.radioButtonItemTypeCheckBoxChild.Enabled = true;
                        this.ClearAndDisableRadioButton(radioButtonItemTypeRadioButtonChild);
                        this.ClearAndDisableRadioButton(radioButtonItemTypeStandard);
                        break;
                    case SurveyItemType.RadioButton:
                        this.radioButtonItemTypeRadioButtonChild.Enabled = true;
                        this.ClearAndDisableRadioButton(radioButtonItemTypeCheckBoxChild);
                        this.ClearAndDisableRadioButton(radioButtonItemTypeStandard);
                        break;
                    case SurveyItemType.CheckBox:
                        this.radioButtonItemTypeCheckBoxChild.Enabled = true;
                        this.ClearAndDisableRadioButton(radioButtonItemTypeRadioButtonChild);
                        this.ClearAndDisableRadioButton(radioButtonItemTypeStandard);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Together with Load, the three item type handlers are what set the panels' enabled state,
        /// and that state is what Save, CreatedItemType and IsCreatedItemSubItem read.
        /// </summary>
        private void radioButtonItemTypeStandard_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonItemTypeStandard.Checked)
            {
                groupBoxStandardItem.Enabled = true;
                groupBoxCheckBoxItem.Enabled = false;
                groupBoxRadioButtonItem.Enabled = false;
            }
            else
            {
                // Being unchecked, including through ClearAndDisableRadioButton, leaves no panel
                // enabled; Save then reports that a survey item type must be supplied.
                groupBoxStandardItem.Enabled = false;
                groupBoxCheckBoxItem.Enabled = false;
                groupBoxRadioButtonItem.Enabled = false;
            }
        }

        /// <summary>
        /// Enables only the radio button child panel; unchecking disables all three panels, as in
        /// the Standard handler.
        /// </summary>
        private void radioButtonItemTypeRadioButtonChild_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonItemTypeRadioButtonChild.Checked)
            {
                groupBoxRadioButtonItem.Enabled = true;
                groupBoxCheckBoxItem.Enabled = false;
                groupBoxStandardItem.Enabled = false;
            }
            else
            {
                groupBoxRadioButtonItem.Enabled = false;
                groupBoxCheckBoxItem.Enabled = false;
                groupBoxStandardItem.Enabled = false;
            }
        }

        /// <summary>
        /// Enables only the checkbox child panel; unchecking disables all three panels.
        /// </summary>
        private void radioButtonItemTypeCheckBoxChild_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonItemTypeCheckBoxChild.Checked)
            {
                groupBoxCheckBoxItem.Enabled = true;
                groupBoxRadioButtonItem.Enabled = false;
                groupBoxStandardItem.Enabled = false;
            }
            else
            {
                groupBoxCheckBoxItem.Enabled = false;
                groupBoxRadioButtonItem.Enabled = false;
                groupBoxStandardItem.Enabled = false;
            }
        }

        /// <summary>
        /// Wired to SelectedIndexChanged in InitializeComponent, despite its name. It enables only
        /// the standard fields the chosen type uses. Label takes only a label. The text types take
        /// a default value, required and tool tip. CheckBox takes a checked state and tool tip. The
        /// two groups take required and tool tip. In edit mode, Load's SelectedIndex = 0 raises it,
        /// so the fixed type's fields are set up as well.
        /// </summary>
        private void comboBoxStandardItemType_Click(object sender, EventArgs e)
        {
            if (comboBoxStandardItemType.SelectedItem is SurveyItemType)
            {
                
                switch ((SurveyItemType)comboBoxStandardItemType.SelectedItem)
                {
                    case SurveyItemType.Label:
                        this.textBoxStandardItemDefaultValue.Enabled = false;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = false;
                        this.checkBoxStandardItemIsChecked.Enabled = false;
                        this.textBoxStandardItemToolTip.Enabled = false;
                        break;
                    case SurveyItemType.TextArea:
                        this.textBoxStandardItemDefaultValue.Enabled = true;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = true;
                        this.checkBoxStandardItemIsChecked.Enabled = false;
                        this.textBoxStandardItemToolTip.Enabled = true;
                        break;
                    case SurveyItemType.TextBox:
                        this.textBoxStandardItemDefaultValue.Enabled = true;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = true;
                        this.checkBoxStandardItemIsChecked.Enabled = false;
                        this.textBoxStandardItemToolTip.Enabled = true;
                        break;
                    case SurveyItemType.VisitorEmailAddressTextBox:
                        this.textBoxStandardItemDefaultValue.Enabled = true;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = true;
                        this.checkBoxStandardItemIsChecked.Enabled = false;
                        this.textBoxStandardItemToolTip.Enabled = true;
                        break;
                    case SurveyItemType.VisitorNameTextBox:
                        this.textBoxStandardItemDefaultValue.Enabled = true;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = true;
                        this.checkBoxStandardItemIsChecked.Enabled = false;
                        this.textBoxStandardItemToolTip.Enabled = true;
                        break;
                    case SurveyItemType.CheckBox:
                        this.textBoxStandardItemDefaultValue.Enabled = false;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = false;
                        this.checkBoxStandardItemIsChecked.Enabled = true;
                        this.textBoxStandardItemToolTip.Enabled = true;
                        break;
                    case SurveyItemType.RadioButtonGroup:
                        this.textBoxStandardItemDefaultValue.Enabled = false;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = true;
                        this.checkBoxStandardItemIsChecked.Enabled = false;
                        this.textBoxStandardItemToolTip.Enabled = true;
                        break;
                    case SurveyItemType.CheckBoxGroup:
                        this.textBoxStandardItemDefaultValue.Enabled = false;
                        this.textBoxStandardItemLabel.Enabled = true;
                        this.checkBoxStandardItemRequired.Enabled = true;
                        this.checkBoxStandardItemIsChecked.Enabled = false;
                        this.textBoxStandardItemToolTip.Enabled = true;
                        break;
                    // Other values, such as RadioButton placed in the combo in edit mode, leave
                    // the field states unchanged.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Validates only the enabled detail panel, checking Standard first, then the checkbox
        /// child, then the radio button child. Errors are collected and shown together. For
        /// example, a standard item with no type chosen and an empty label yields both top-level
        /// messages under one heading. With no errors DialogResult becomes OK, which closes a modal
        /// dialog.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            ArrayList alErrors = new ArrayList();
            if (this.groupBoxStandardItem.Enabled)
            {
                // This also protects the cast in CreatedItemType, which would throw when unboxing
                // a null SelectedItem.
                if (!(this.comboBoxStandardItemType.SelectedItem is SurveyItemType))
                {
                    alErrors.Add("A valid top level survey item type must be selected");
                }

                // Only a length of zero is rejected, so a label made only of spaces passes.
                if (this.textBoxStandardItemLabel.Text.Length == 0)
                {
                    alErrors.Add("A valid top level survey item label must be supplied.");
                }
            }
            else
            {
                if (this.groupBoxCheckBoxItem.Enabled)
                {
                    if (this.textBoxCheckBoxItemLabel.Text.Length == 0)
                    {
                        alErrors.Add("A valid sub item checkbox label must be supplied.");
                    }
                }
                else
                {
                    if (this.groupBoxRadioButtonItem.Enabled)
                    {
                        if (this.textBoxRadioButtonItemLabel.Text.Length == 0)
                        {
                            alErrors.Add("A valid sub item radio button label must be supplied.");
                        }
                    }
                    else
                    {
                        // No panel being enabled means no item type button is checked.
                        alErrors.Add("A valid survey item type must be supplied");
                    }

                }
            }
            if (0 < alErrors.Count)
            {
                StringBuilder sb = new StringBuilder("The following items must be corrected before saving.\r\n\r\n");
                foreach (string err in alErrors)
                {
                    sb.Append(string.Format("{0}\r\n", err));
                }
                MessageBox.Show(sb.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Leaves DialogResult unset; closing a modal form this way makes ShowDialog return Cancel.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Setting Checked to false raises that button's CheckedChanged if it was checked, which
        /// disables every detail panel. Disabling it keeps the user from picking that type again
        /// until a location handler re-enables it.
        /// </summary>
        private void ClearAndDisableRadioButton(DevExpress.XtraEditors.CheckEdit button)
        {
            button.Checked = false;
            button.Enabled = false;
        }

        /// <summary>
        /// Order matters here. The panels are disabled before InitializeRadioButtons, which in edit
        /// mode checks an item type button whose handler re-enables the right panel; disabling
        /// afterwards would undo that. The combo is filled last.
        /// </summary>
        private void AdministerSurveyInsertNewItem_Load(object sender, EventArgs e)
        {
            this.groupBoxStandardItem.Enabled = false;
            this.groupBoxRadioButtonItem.Enabled = false;
            this.groupBoxCheckBoxItem.Enabled = false;
            InitializeRadioButtons();
            if (_isEdit == true)
            {
                // Edit mode offers only the current type and locks the combo, so an existing
                // item's kind cannot be changed.
                this.comboBoxStandardItemType.Properties.Items.Add(this._SelectedSurveyItemType);
                this.comboBoxStandardItemType.SelectedIndex = 0;
                this.comboBoxStandardItemType.Enabled = false;
            }
            else
            {
                // Insert mode offers eight top-level types; RadioButton is reached only through
                // the radio button child panel.
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.CheckBox);
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.CheckBoxGroup);
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.Label);
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.RadioButtonGroup);
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.TextArea);
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.TextBox);
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.VisitorEmailAddressTextBox);
                this.comboBoxStandardItemType.Properties.Items.Add(SurveyItemType.VisitorNameTextBox);
            }
        }

        /// <summary>
        /// Works out the type from the enabled panel: Standard uses the combo selection, and the
        /// two child panels give RadioButton or CheckBox. It throws when no panel is enabled. With
        /// Standard enabled and nothing selected the cast throws too, which a successful Save rules
        /// out.
        /// </summary>
        internal SurveyItemType CreatedItemType
        {
            get
            {
                SurveyItemType type = new SurveyItemType();
                if (this.groupBoxStandardItem.Enabled)
                {
                    type = (SurveyItemType)comboBoxStandardItemType.SelectedItem;
                }
                else if (this.groupBoxRadioButtonItem.Enabled)
                {
                    type = SurveyItemType.RadioButton;
                }
                else if (this.groupBoxCheckBoxItem.Enabled)
                {
                    type = SurveyItemType.CheckBox;
                }
                else
                {
                    throw new InvalidOperationException("get_CreatedItemType called when the dialog has no valid Item Type");
                }
                return type;
            }
        }

        /// <summary>
        /// True for either child panel; false for Standard or when no panel is enabled. Unlike
        /// CreatedItemType, it never throws.
        /// </summary>
        internal bool IsCreatedItemSubItem
        {
            get
            {
                bool isSubItem = false;
                if (this.groupBoxCheckBoxItem.Enabled || this.groupBoxRadioButtonItem.Enabled)
                {
                    isSubItem = true;
                }
                return isSubItem;
            }
        }

        /// <summary>
        /// Returns the first checked location in the order Top, Bottom, Above, Sub Item; the four
        /// buttons share RadioGroupIndex 1. In insert mode a panel can only be enabled after a
        /// location is checked. In edit mode none is ever checked, so reading this after an edit
        /// throws InvalidOperationException.
        /// </summary>
        internal NewItemInsertType CreatedItemInsertType
        {
            get
            {
                if (radioButtonNewLocationTop.Checked)
                {
                    return NewItemInsertType.Top;
                }
                if (radioButtonNewLocationBottom.Checked)
                {
                    return NewItemInsertType.Bottom;
                }
                if (radioButtonNewLocationAboveSelected.Checked)
                {
                    return NewItemInsertType.AboveSelected;
                }
                if (radioButtonNewLocationChildItem.Checked)
                {
                    return NewItemInsertType.AddChild;
                }
                throw new InvalidOperationException("No valid insert type selected");
            }
        }

        /// <summary>
        /// The Created accessors read and write the controls directly, so their values are live
        /// rather than captured at Save, and a setter changes what the user sees.
        /// </summary>
        internal string CreatedItemStandardLabel
        {
            get
            {
                return textBoxStandardItemLabel.Text;
            }
            set
            {
                textBoxStandardItemLabel.Text = value;
            }
        }

        /// <summary>
        /// Returns the box's text even when the box is disabled for the chosen type, such as text
        /// typed before Label was picked.
        /// </summary>
        internal string CreatedItemStandardDefaultValue
        {
            get
            {
                return textBoxStandardItemDefaultValue.Text;
            }
            set
            {
                textBoxStandardItemDefaultValue.Text = value;
            }
        }

        internal string CreatedItemStandardToolTip
        {
            get
            {
                return textBoxStandardItemToolTip.Text;
            }
            set
            {
                textBoxStandardItemToolTip.Text = value;
            }
        }

        internal bool CreatedItemStandardRequired
        {
            get
            {
                return checkBoxStandardItemRequired.Checked;
            }
            set
            {
                checkBoxStandardItemRequired.Checked = value;
            }
        }

        /// <summary>
        /// Returned whatever the chosen type is; callers pick the fields that apply to
        /// CreatedItemType.
        /// </summary>
        internal bool CreatedItemStandardChecked
        {
            get
            {
                return checkBoxStandardItemIsChecked.Checked;
            }
            set
            {
                checkBoxStandardItemIsChecked.Checked = value;
            }
        }

        /// <summary>
        /// Radio button child fields, which apply when IsCreatedItemSubItem is true and
        /// CreatedItemType is RadioButton.
        /// </summary>
        internal string CreatedItemRadioButtonLabel
        {
            get
            {
                return textBoxRadioButtonItemLabel.Text;
            }
            set
            {
                textBoxRadioButtonItemLabel.Text = value;
            }
        }

        internal bool CreatedItemRadioButtonChecked
        {
            get
            {
                return checkBoxRadioButtonItemIsChecked.Checked;
            }
            set
            {
                checkBoxRadioButtonItemIsChecked.Checked = value;
            }
        }

        /// <summary>
        /// Checkbox child fields, which apply when IsCreatedItemSubItem is true and CreatedItemType
        /// is CheckBox.
        /// </summary>
        internal string CreatedItemCheckBoxLabel
        {
            get
            {
                return textBoxCheckBoxItemLabel.Text;
            }
            set
            {
                textBoxCheckBoxItemLabel.Text = value;
            }
        }

        internal bool CreatedItemCheckBoxChecked
        {
            get
            {
                return checkBoxCheckBoxItemIsChecked.Checked;
            }
            set
            {
                checkBoxCheckBoxItemIsChecked.Checked = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls and wires every event handler used above. All location
        /// and item type buttons start disabled. RadioGroupIndex 1 makes the four location buttons
        /// mutually exclusive, and 2 does the same for the three type buttons. The combo's
        /// SelectedIndexChanged goes to comboBoxStandardItemType_Click. The panels are docked to
        /// the top in this order: location, type, standard, radio child, checkbox child.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxNewItemLocation = new DevExpress.XtraEditors.GroupControl();
            this.radioButtonNewLocationChildItem = new DevExpress.XtraEditors.CheckEdit();
            this.radioButtonNewLocationAboveSelected = new DevExpress.XtraEditors.CheckEdit();
            this.radioButtonNewLocationBottom = new DevExpress.XtraEditors.CheckEdit();
            this.radioButtonNewLocationTop = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxItemType = new DevExpress.XtraEditors.GroupControl();
            this.radioButtonItemTypeCheckBoxChild = new DevExpress.XtraEditors.CheckEdit();
            this.radioButtonItemTypeRadioButtonChild = new DevExpress.XtraEditors.CheckEdit();
            this.radioButtonItemTypeStandard = new DevExpress.XtraEditors.CheckEdit();
            this.groupBoxStandardItem = new DevExpress.XtraEditors.GroupControl();
            this.checkBoxStandardItemIsChecked = new DevExpress.XtraEditors.CheckEdit();
            this.checkBoxStandardItemRequired = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.textBoxStandardItemToolTip = new DevExpress.XtraEditors.TextEdit();
            this.textBoxStandardItemDefaultValue = new DevExpress.XtraEditors.TextEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.textBoxStandardItemLabel = new DevExpress.XtraEditors.TextEdit();
            this.comboBoxStandardItemType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupBoxRadioButtonItem = new DevExpress.XtraEditors.GroupControl();
            this.checkBoxRadioButtonItemIsChecked = new DevExpress.XtraEditors.CheckEdit();
            this.textBoxRadioButtonItemLabel = new DevExpress.XtraEditors.TextEdit();
            this.groupBoxCheckBoxItem = new DevExpress.XtraEditors.GroupControl();
            this.checkBoxCheckBoxItemIsChecked = new DevExpress.XtraEditors.CheckEdit();
            this.textBoxCheckBoxItemLabel = new DevExpress.XtraEditors.TextEdit();
            this.buttonSave = new DevExpress.XtraEditors.SimpleButton();
            this.buttonCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxNewItemLocation)).BeginInit();
            this.groupBoxNewItemLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationChildItem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationAboveSelected.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationBottom.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationTop.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxItemType)).BeginInit();
            this.groupBoxItemType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonItemTypeCheckBoxChild.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonItemTypeRadioButtonChild.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonItemTypeStandard.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxStandardItem)).BeginInit();
            this.groupBoxStandardItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStandardItemIsChecked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStandardItemRequired.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStandardItemToolTip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStandardItemDefaultValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStandardItemLabel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxStandardItemType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxRadioButtonItem)).BeginInit();
            this.groupBoxRadioButtonItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRadioButtonItemIsChecked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadioButtonItemLabel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxCheckBoxItem)).BeginInit();
            this.groupBoxCheckBoxItem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxCheckBoxItemIsChecked.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCheckBoxItemLabel.Properties)).BeginInit();
            this.SuspendLayout();

            this.groupBoxNewItemLocation.Controls.Add(this.radioButtonNewLocationChildItem);
            this.groupBoxNewItemLocation.Controls.Add(this.radioButtonNewLocationAboveSelected);
            this.groupBoxNewItemLocation.Controls.Add(this.radioButtonNewLocationBottom);
            this.groupBoxNewItemLocation.Controls.Add(this.radioButtonNewLocationTop);
            this.groupBoxNewItemLocation.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxNewItemLocation.Location = new System.Drawing.Point(0, 0);
            this.groupBoxNewItemLocation.Name = "groupBoxNewItemLocation";
            this.groupBoxNewItemLocation.Size = new System.Drawing.Size(483, 46);
            this.groupBoxNewItemLocation.TabIndex = 0;
            this.groupBoxNewItemLocation.Text = "New Item Location";

            this.radioButtonNewLocationChildItem.Enabled = false;
            this.radioButtonNewLocationChildItem.Location = new System.Drawing.Point(358, 23);
            this.radioButtonNewLocationChildItem.Name = "radioButtonNewLocationChildItem";
            this.radioButtonNewLocationChildItem.Properties.Caption = "Insert New Sub Item";
            this.radioButtonNewLocationChildItem.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonNewLocationChildItem.Properties.RadioGroupIndex = 1;
            this.radioButtonNewLocationChildItem.Size = new System.Drawing.Size(120, 18);
            this.radioButtonNewLocationChildItem.TabIndex = 3;
            this.radioButtonNewLocationChildItem.CheckedChanged += new System.EventHandler(this.radioButtonNewLocationChildItem_CheckedChanged);

            this.radioButtonNewLocationAboveSelected.Enabled = false;
            this.radioButtonNewLocationAboveSelected.Location = new System.Drawing.Point(218, 23);
            this.radioButtonNewLocationAboveSelected.Name = "radioButtonNewLocationAboveSelected";
            this.radioButtonNewLocationAboveSelected.Properties.Caption = "Insert Above Selected";
            this.radioButtonNewLocationAboveSelected.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonNewLocationAboveSelected.Properties.RadioGroupIndex = 1;
            this.radioButtonNewLocationAboveSelected.Size = new System.Drawing.Size(134, 18);
            this.radioButtonNewLocationAboveSelected.TabIndex = 2;
            this.radioButtonNewLocationAboveSelected.CheckedChanged += new System.EventHandler(this.radioButtonNewLocationAboveSelected_CheckedChanged);

            this.radioButtonNewLocationBottom.Enabled = false;
            this.radioButtonNewLocationBottom.Location = new System.Drawing.Point(107, 23);
            this.radioButtonNewLocationBottom.Name = "radioButtonNewLocationBottom";
            this.radioButtonNewLocationBottom.Properties.Caption = "Insert At Bottom";
            this.radioButtonNewLocationBottom.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonNewLocationBottom.Properties.RadioGroupIndex = 1;
            this.radioButtonNewLocationBottom.Size = new System.Drawing.Size(105, 18);
            this.radioButtonNewLocationBottom.TabIndex = 1;
            this.radioButtonNewLocationBottom.CheckedChanged += new System.EventHandler(this.radioButtonNewLocationBottom_CheckedChanged);

            this.radioButtonNewLocationTop.Enabled = false;
            this.radioButtonNewLocationTop.Location = new System.Drawing.Point(12, 23);
            this.radioButtonNewLocationTop.Name = "radioButtonNewLocationTop";
            this.radioButtonNewLocationTop.Properties.Caption = "Insert At Top";
            this.radioButtonNewLocationTop.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonNewLocationTop.Properties.RadioGroupIndex = 1;
            this.radioButtonNewLocationTop.Size = new System.Drawing.Size(89, 18);
            this.radioButtonNewLocationTop.TabIndex = 0;
            this.radioButtonNewLocationTop.CheckedChanged += new System.EventHandler(this.radioButtonNewLocationTop_CheckedChanged);

            this.groupBoxItemType.Controls.Add(this.radioButtonItemTypeCheckBoxChild);
            this.groupBoxItemType.Controls.Add(this.radioButtonItemTypeRadioButtonChild);
            this.groupBoxItemType.Controls.Add(this.radioButtonItemTypeStandard);
            this.groupBoxItemType.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxItemType.Location = new System.Drawing.Point(0, 46);
            this.groupBoxItemType.Name = "groupBoxItemType";
            this.groupBoxItemType.Size = new System.Drawing.Size(483, 46);
            this.groupBoxItemType.TabIndex = 1;
            this.groupBoxItemType.Text = "New Item Type";

            this.radioButtonItemTypeCheckBoxChild.Enabled = false;
            this.radioButtonItemTypeCheckBoxChild.Location = new System.Drawing.Point(352, 23);
            this.radioButtonItemTypeCheckBoxChild.Name = "radioButtonItemTypeCheckBoxChild";
            this.radioButtonItemTypeCheckBoxChild.Properties.Caption = "Checkbox Sub Item";
            this.radioButtonItemTypeCheckBoxChild.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonItemTypeCheckBoxChild.Properties.RadioGroupIndex = 2;
            this.radioButtonItemTypeCheckBoxChild.Size = new System.Drawing.Size(126, 18);
            this.radioButtonItemTypeCheckBoxChild.TabIndex = 2;
            this.radioButtonItemTypeCheckBoxChild.CheckedChanged += new System.EventHandler(this.radioButtonItemTypeCheckBoxChild_CheckedChanged);

            this.radioButtonItemTypeRadioButtonChild.Enabled = false;
            this.radioButtonItemTypeRadioButtonChild.Location = new System.Drawing.Point(181, 23);
            this.radioButtonItemTypeRadioButtonChild.Name = "radioButtonItemTypeRadioButtonChild";
            this.radioButtonItemTypeRadioButtonChild.Properties.Caption = "Radio Button Sub Item";
            this.radioButtonItemTypeRadioButtonChild.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonItemTypeRadioButtonChild.Properties.RadioGroupIndex = 2;
            this.radioButtonItemTypeRadioButtonChild.Size = new System.Drawing.Size(127, 18);
            this.radioButtonItemTypeRadioButtonChild.TabIndex = 1;
            this.radioButtonItemTypeRadioButtonChild.CheckedChanged += new System.EventHandler(this.radioButtonItemTypeRadioButtonChild_CheckedChanged);

            this.radioButtonItemTypeStandard.Enabled = false;
            this.radioButtonItemTypeStandard.Location = new System.Drawing.Point(12, 23);
            this.radioButtonItemTypeStandard.Name = "radioButtonItemTypeStandard";
            this.radioButtonItemTypeStandard.Properties.Caption = "Standard Survey Item";
            this.radioButtonItemTypeStandard.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radioButtonItemTypeStandard.Properties.RadioGroupIndex = 2;
            this.radioButtonItemTypeStandard.Size = new System.Drawing.Size(131, 18);
            this.radioButtonItemTypeStandard.TabIndex = 0;
            this.radioButtonItemTypeStandard.CheckedChanged += new System.EventHandler(this.radioButtonItemTypeStandard_CheckedChanged);

            this.groupBoxStandardItem.Controls.Add(this.checkBoxStandardItemIsChecked);
            this.groupBoxStandardItem.Controls.Add(this.checkBoxStandardItemRequired);
            this.groupBoxStandardItem.Controls.Add(this.labelControl4);
            this.groupBoxStandardItem.Controls.Add(this.labelControl3);
            this.groupBoxStandardItem.Controls.Add(this.textBoxStandardItemToolTip);
            this.groupBoxStandardItem.Controls.Add(this.textBoxStandardItemDefaultValue);
            this.groupBoxStandardItem.Controls.Add(this.labelControl2);
            this.groupBoxStandardItem.Controls.Add(this.labelControl1);
            this.groupBoxStandardItem.Controls.Add(this.textBoxStandardItemLabel);
            this.groupBoxStandardItem.Controls.Add(this.comboBoxStandardItemType);
            this.groupBoxStandardItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxStandardItem.Location = new System.Drawing.Point(0, 92);
            this.groupBoxStandardItem.Name = "groupBoxStandardItem";
            this.groupBoxStandardItem.Size = new System.Drawing.Size(483, 131);
            this.groupBoxStandardItem.TabIndex = 2;
            this.groupBoxStandardItem.Text = "Top Level Survey Item";

            this.checkBoxStandardItemIsChecked.Location = new System.Drawing.Point(358, 104);
            this.checkBoxStandardItemIsChecked.Name = "checkBoxStandardItemIsChecked";
            this.checkBoxStandardItemIsChecked.Properties.Caption = "Checked By Default";
            this.checkBoxStandardItemIsChecked.Size = new System.Drawing.Size(120, 18);
            this.checkBoxStandardItemIsChecked.TabIndex = 9;

            this.checkBoxStandardItemRequired.Location = new System.Drawing.Point(358, 78);
            this.checkBoxStandardItemRequired.Name = "checkBoxStandardItemRequired";
            this.checkBoxStandardItemRequired.Properties.Caption = "Required";
            this.checkBoxStandardItemRequired.Size = new System.Drawing.Size(104, 18);
            this.checkBoxStandardItemRequired.TabIndex = 8;

            this.labelControl4.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl4.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.labelControl4.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl4.LineVisible = true;
            this.labelControl4.Location = new System.Drawing.Point(12, 53);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(69, 13);
            this.labelControl4.TabIndex = 7;
            this.labelControl4.Text = "Label";

            this.labelControl3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl3.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.labelControl3.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl3.LineVisible = true;
            this.labelControl3.Location = new System.Drawing.Point(12, 78);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(69, 13);
            this.labelControl3.TabIndex = 6;
            this.labelControl3.Text = "Default Value";

            this.textBoxStandardItemToolTip.Location = new System.Drawing.Point(88, 102);
            this.textBoxStandardItemToolTip.Name = "textBoxStandardItemToolTip";
            this.textBoxStandardItemToolTip.Size = new System.Drawing.Size(264, 20);
            this.textBoxStandardItemToolTip.TabIndex = 5;

            this.textBoxStandardItemDefaultValue.Location = new System.Drawing.Point(87, 76);
            this.textBoxStandardItemDefaultValue.Name = "textBoxStandardItemDefaultValue";
            this.textBoxStandardItemDefaultValue.Size = new System.Drawing.Size(264, 20);
            this.textBoxStandardItemDefaultValue.TabIndex = 4;

            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl2.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.labelControl2.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl2.LineVisible = true;
            this.labelControl2.Location = new System.Drawing.Point(12, 27);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(69, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "Type";

            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.LineLocation = DevExpress.XtraEditors.LineLocation.Center;
            this.labelControl1.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Horizontal;
            this.labelControl1.LineVisible = true;
            this.labelControl1.Location = new System.Drawing.Point(12, 104);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(69, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "Tool Tip";

            this.textBoxStandardItemLabel.Location = new System.Drawing.Point(88, 50);
            this.textBoxStandardItemLabel.Name = "textBoxStandardItemLabel";
            this.textBoxStandardItemLabel.Size = new System.Drawing.Size(264, 20);
            this.textBoxStandardItemLabel.TabIndex = 1;

            this.comboBoxStandardItemType.Location = new System.Drawing.Point(87, 24);
            this.comboBoxStandardItemType.Name = "comboBoxStandardItemType";
            this.comboBoxStandardItemType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBoxStandardItemType.Size = new System.Drawing.Size(264, 20);
            this.comboBoxStandardItemType.TabIndex = 0;
            this.comboBoxStandardItemType.SelectedIndexChanged += new System.EventHandler(this.comboBoxStandardItemType_Click);

            this.groupBoxRadioButtonItem.Controls.Add(this.checkBoxRadioButtonItemIsChecked);
            this.groupBoxRadioButtonItem.Controls.Add(this.textBoxRadioButtonItemLabel);
            this.groupBoxRadioButtonItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxRadioButtonItem.Location = new System.Drawing.Point(0, 223);
            this.groupBoxRadioButtonItem.Name = "groupBoxRadioButtonItem";
            this.groupBoxRadioButtonItem.Size = new System.Drawing.Size(483, 48);
            this.groupBoxRadioButtonItem.TabIndex = 3;
            this.groupBoxRadioButtonItem.Text = "Child Radio Button Item";

            this.checkBoxRadioButtonItemIsChecked.Location = new System.Drawing.Point(358, 23);
            this.checkBoxRadioButtonItemIsChecked.Name = "checkBoxRadioButtonItemIsChecked";
            this.checkBoxRadioButtonItemIsChecked.Properties.Caption = "Checked By Default";
            this.checkBoxRadioButtonItemIsChecked.Size = new System.Drawing.Size(113, 18);
            this.checkBoxRadioButtonItemIsChecked.TabIndex = 1;

            this.textBoxRadioButtonItemLabel.Location = new System.Drawing.Point(88, 23);
            this.textBoxRadioButtonItemLabel.Name = "textBoxRadioButtonItemLabel";
            this.textBoxRadioButtonItemLabel.Size = new System.Drawing.Size(264, 20);
            this.textBoxRadioButtonItemLabel.TabIndex = 0;

            this.groupBoxCheckBoxItem.Controls.Add(this.checkBoxCheckBoxItemIsChecked);
            this.groupBoxCheckBoxItem.Controls.Add(this.textBoxCheckBoxItemLabel);
            this.groupBoxCheckBoxItem.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxCheckBoxItem.Location = new System.Drawing.Point(0, 271);
            this.groupBoxCheckBoxItem.Name = "groupBoxCheckBoxItem";
            this.groupBoxCheckBoxItem.Size = new System.Drawing.Size(483, 48);
            this.groupBoxCheckBoxItem.TabIndex = 4;
            this.groupBoxCheckBoxItem.Text = "Child Checkbox Item";

            this.checkBoxCheckBoxItemIsChecked.Location = new System.Drawing.Point(358, 25);
            this.checkBoxCheckBoxItemIsChecked.Name = "checkBoxCheckBoxItemIsChecked";
            this.checkBoxCheckBoxItemIsChecked.Properties.Caption = "Checked By Default";
            this.checkBoxCheckBoxItemIsChecked.Size = new System.Drawing.Size(113, 18);
            this.checkBoxCheckBoxItemIsChecked.TabIndex = 2;

            this.textBoxCheckBoxItemLabel.Location = new System.Drawing.Point(87, 23);
            this.textBoxCheckBoxItemLabel.Name = "textBoxCheckBoxItemLabel";
            this.textBoxCheckBoxItemLabel.Size = new System.Drawing.Size(264, 20);
            this.textBoxCheckBoxItemLabel.TabIndex = 0;

            this.buttonSave.Location = new System.Drawing.Point(315, 325);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 5;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);

            this.buttonCancel.Location = new System.Drawing.Point(396, 325);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 353);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBoxCheckBoxItem);
            this.Controls.Add(this.groupBoxRadioButtonItem);
            this.Controls.Add(this.groupBoxStandardItem);
            this.Controls.Add(this.groupBoxItemType);
            this.Controls.Add(this.groupBoxNewItemLocation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AdministerSurveyInsertNewItem";
            this.Load += new System.EventHandler(this.AdministerSurveyInsertNewItem_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxNewItemLocation)).EndInit();
            this.groupBoxNewItemLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationChildItem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationAboveSelected.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationBottom.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonNewLocationTop.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxItemType)).EndInit();
            this.groupBoxItemType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonItemTypeCheckBoxChild.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonItemTypeRadioButtonChild.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioButtonItemTypeStandard.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxStandardItem)).EndInit();
            this.groupBoxStandardItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStandardItemIsChecked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxStandardItemRequired.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStandardItemToolTip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStandardItemDefaultValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxStandardItemLabel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxStandardItemType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxRadioButtonItem)).EndInit();
            this.groupBoxRadioButtonItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxRadioButtonItemIsChecked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxRadioButtonItemLabel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxCheckBoxItem)).EndInit();
            this.groupBoxCheckBoxItem.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxCheckBoxItemIsChecked.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBoxCheckBoxItemLabel.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
