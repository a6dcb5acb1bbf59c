/*
 * Lets an operator view a queue's current visitor survey, build a replacement for it, then preview
 * or publish that replacement. The constructor fetches the live survey through GuiData and makes
 * an editable copy whose type is switched to the matching "New" variant. Every edit, move, insert
 * and delete acts on that copy and is mirrored row by row in m_lvTempSurvey, whose rows carry a
 * SurveyItemInfo tag pointing back to the survey item. Groups appear as a header row followed by
 * indented child rows, and the move, delete and button-state logic all treat a group as ending at
 * the next row that is not a child. Replacing sends the copy to the server, makes a fresh copy of
 * it the live survey and reloads both lists.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Collections;
using System.IO;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Data;
using DevExpress.Skins;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor
{
	public partial class AdministerSurveyDlg : DevExpress.XtraEditors.XtraForm
	{
        /// <summary>
        /// Parameterless constructor that only builds the controls; the call queue, GuiData and
        /// both surveys stay unset, and only the internal constructor fills them.
        /// </summary>
        public AdministerSurveyDlg()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Main constructor: reads the site and queue names from the call queue, labels the two
		/// tabs with the survey type, loads the live survey and prepares the working copy and the
		/// preview host.
		/// </summary>
		internal AdministerSurveyDlg(GuiCallQueue cq, SurveyType type, GuiData guiData, System.Drawing.Icon icon)
		{
            //
            // Required for Windows Form Designer support
            //
            DevExpress.Skins.SkinManager.EnableFormSkins();
            InitializeComponent();
            // Builds a new Icon at the source icon's size from the one passed in, rather than
            // assigning the caller's instance to the form.
            this.Icon = new System.Drawing.Icon(icon, icon.Size);
			m_callQueue = cq;
			m_guiData = guiData;
			labelQueueName.Text = cq.SharedData.Name;
			labelSiteName.Text = cq.Website.SharedData.Name;
			// The tab captions take the enum name of the survey type, so a type named PostVisitor
			// reads "Current PostVisitor Survey".
			this.m_tpCurrentSurvey.Text = string.Format("Current {0} Survey", type);
			this.m_tpNewSurvey.Text = string.Format("New {0} Survey", type);
			// Starts from the account's remoting URL; the try block below cuts it down to its host
			// part, which seeds the preview URL prompt.
			m_previewURL = guiData.AccountData.RemotingUrl;
			
			// The live survey is only displayed and replaced as a whole; edits never touch it
			// directly.
			m_liveSurvey = m_guiData.GetSurvey(m_callQueue, type);

			// Setup temp survey for editing so we don't change the current one
			m_tempSurvey = m_liveSurvey.CreateCopyOfSurvey();
			// Must run after the copy is made, because it overwrites the copy's Type based on the
			// live survey's Type.
			this.SetTempSurveyType();
			try
			{
				int startIndex = m_previewURL.IndexOf("://") + 3;
				int endIndex = m_previewURL.IndexOf("/", startIndex);
				m_previewURL = m_previewURL.Substring(startIndex, endIndex - startIndex);
			}
			catch (Exception)
			{
				// With no "/" after the scheme, endIndex is -1 and Substring throws on the
				// negative length; the prompt then simply starts empty.
				m_previewURL = "";
			}
		}

		/// <summary>
		/// Maps each of the three base survey types to its "New" counterpart on the working copy;
		/// the live survey must therefore hold a base type, and any other value, including a "New"
		/// type, throws.
		/// </summary>
		private void SetTempSurveyType()
		{
			if (SurveyType.PreVisitorRegistration == m_liveSurvey.Type)
			{
				m_tempSurvey.Type = SurveyType.PreVisitorRegistrationNew;
			} 
			else if (SurveyType.APILogOn == m_liveSurvey.Type)
			{
				m_tempSurvey.Type = SurveyType.APILogOnNew;
			}
			else if (SurveyType.PostVisitor == m_liveSurvey.Type)
			{
				m_tempSurvey.Type = SurveyType.PostVisitorNew;
			}
			else
			{
				throw new System.ArgumentException("Unknown survey type: " + 
					m_liveSurvey.Type.ToString(), "m_liveSurvey");
			}
		}

		/// <summary>
		/// Fills both lists when the form first loads; the temp list goes second, so the
		/// description box ends up showing the working copy's description.
		/// </summary>
		private void AdministerSurveyDlg_Load(object sender, System.EventArgs e)
		{
			LoadSurvey(m_lvCurrentSurvey, m_liveSurvey);
			LoadSurvey(m_lvTempSurvey, m_tempSurvey);
		}

		/// <summary>
		/// Rebuilds a list view from a survey: one row per top-level item, plus one indented child
		/// row per radio button or check box inside a group, each tagged with a SurveyItemInfo.
		/// </summary>
		private void LoadSurvey(ListView lv, Survey survey)
		{
			lv.Items.Clear();

			// An empty survey gets a single explanatory row whose tag has a null ItemBase; other
			// handlers test for that null to recognise this placeholder and skip or replace it.
			if (0 == survey.SurveyItems.Count)
			{
				ListViewItem lvItem = CreateListViewItem(
					"No survey items found.  Survey will not function properly with out at least one item.", "", 
					false, "", "", false, new SurveyItemInfo(false, false, null));
				lv.Items.Add(lvItem);
				// Returning here leaves the description box unchanged, so it still shows whatever
				// the previous load put there.
				return;
			}

			// Setting Text raises m_txtDescription_TextChanged, which copies the text into
			// m_tempSurvey.Description, even while the live survey is being loaded.
			m_txtDescription.Text = survey.Description;
			foreach (SurveyItemBase item in survey.SurveyItems)
			{
				// Item types with no case here (a radio button at the top level, for example) get
				// no row at all.
				switch (item.Type)
				{
					// Label
					case SurveyItemType.Label:
						SurveyItemLabel labelItem = (SurveyItemLabel)item;
						// Labels have no required flag, default value or tool tip, so passing null
						// makes all three columns read "N/A".
						lv.Items.Add(CreateListViewItem(((SurveyItemType)labelItem.Type).ToString(), labelItem.Label,
							null, null, null, false, new SurveyItemInfo(false, false, item)));
						break;
					case SurveyItemType.TextBox:
						SurveyItemTextBox textBox = (SurveyItemTextBox)item;
						lv.Items.Add(CreateListViewItem(((SurveyItemType)textBox.Type).ToString(), textBox.Label, 
							textBox.IsRequired, textBox.Value, 
							textBox.ToolTip, false, new SurveyItemInfo(false, false, item)));
						break;
					case SurveyItemType.TextArea:
						SurveyItemTextArea textArea = (SurveyItemTextArea)item;
						lv.Items.Add(CreateListViewItem(((SurveyItemType)textArea.Type).ToString(), textArea.Label, 
							textArea.IsRequired, textArea.Value, 
							textArea.ToolTip, false, new SurveyItemInfo(false, false, item)));
						break;
					case SurveyItemType.VisitorName:
						SurveyItemVisitorName visitorName = (SurveyItemVisitorName)item;
						lv.Items.Add(CreateListViewItem(((SurveyItemType)visitorName.Type).ToString(), visitorName.Label, 
							visitorName.IsRequired, visitorName.Value, 
							visitorName.ToolTip, false, new SurveyItemInfo(false, false, item)));
						break;
					case SurveyItemType.VisitorEmailAddress:
						SurveyItemVisitorEmailAddress visitorEmailAddress = (SurveyItemVisitorEmailAddress)item;
						lv.Items.Add(CreateListViewItem(
							((SurveyItemType)visitorEmailAddress.Type).ToString(), visitorEmailAddress.Label, 
							visitorEmailAddress.IsRequired, visitorEmailAddress.Value,
							visitorEmailAddress.ToolTip, false, new SurveyItemInfo(false, false, item)));
						break;
					case SurveyItemType.IndividualCheckBox:
						SurveyItemIndividualCheckBox icb = (SurveyItemIndividualCheckBox)item;
						// A stand-alone check box has no required flag; its Default Value column
						// shows its initial checked state instead.
						lv.Items.Add(CreateListViewItem(((SurveyItemType)icb.Type).ToString(), icb.Label, null,
							icb.IsChecked? "Checked" : "Unchecked", icb.ToolTip, 
							false, new SurveyItemInfo(false, false, item)));
						break;
					case SurveyItemType.RadioButtonGroup:
						SurveyItemRadioButtonGroup itemRBGroup = (SurveyItemRadioButtonGroup)item;
						lv.Items.Add(CreateListViewItem(((SurveyItemType)itemRBGroup.Type).ToString(), itemRBGroup.Label,
							itemRBGroup.IsRequired, null, itemRBGroup.ToolTip, 
							false, new SurveyItemInfo(false, false, item)));
						// Child rows go straight after their group's header row, which is the
						// layout GetGroupCount and the move code depend on.
						foreach (SurveyItemRadioButton rb in itemRBGroup.RadioButtons)
						{
							lv.Items.Add(CreateListViewItem(((SurveyItemType)rb.Type).ToString(), rb.Label, 
								null, rb.IsChecked? "Checked" : "Unchecked",
								null, true, new SurveyItemInfo(true, false, rb)));
						}
						break;
					case SurveyItemType.CheckBoxGroup:
						SurveyItemCheckBoxGroup itemCBGroup = (SurveyItemCheckBoxGroup)item;
						lv.Items.Add(CreateListViewItem(((SurveyItemType)itemCBGroup.Type).ToString(), 
							itemCBGroup.Label, itemCBGroup.IsRequired, 
							null, itemCBGroup.ToolTip, 
							false, new SurveyItemInfo(false, false, item)));
						foreach (SurveyItemGroupCheckBox cb in itemCBGroup.CheckBoxes)
						{
							lv.Items.Add(CreateListViewItem(((SurveyItemType)cb.Type).ToString(), cb.Label,
								null, cb.IsChecked? "Checked" : "Unchecked", null, 
								true, new SurveyItemInfo(true, false, cb)));
						}
						break;
				}
			}
		}
	
		/// <summary>
		/// The View button on the current-survey tab previews the live survey rather than the
		/// working copy.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			ViewUrlInIE(m_liveSurvey);
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void xtraTabControl1_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{
			// Index 1 is the new-survey tab, the second page added to the tab control, so the
			// description is only editable where the working copy is shown.
			if (1 == this.tabControl1.SelectedTabPageIndex)
			{
				this.m_txtDescription.Visible = true;
			} 
			else
			{
				this.m_txtDescription.Visible = false;
			}
		}

		/// <summary>
		/// Keeps the working copy's description in step with the text box on every keystroke;
		/// nothing here writes to the live survey.
		/// </summary>
		private void m_txtDescription_TextChanged(object sender, System.EventArgs e)
		{
			m_tempSurvey.Description = m_txtDescription.Text;
		}

		/// <summary>
		/// Moves the selected row, or a whole group with its child rows, up one step in both the
		/// survey model and the list. The button is only enabled with exactly one row selected,
		/// which SelectedItems[0] relies on.
		/// </summary>
		private void buttonUp_Click(object sender, System.EventArgs e)
		{
			ListView lv = m_lvTempSurvey;

			ListViewItem selectedItem = lv.SelectedItems[0];
			SurveyItemInfo itemInfo = (SurveyItemInfo)selectedItem.Tag;
			int index = selectedItem.Index;
			// Number of rows that travel together: 1 for a child row or a plain item, or 1 plus
			// the child count for a group header.
			int groupCount = this.GetGroupCount(selectedItem);
			// How far the first moved row lands above its old index, which is the size of the item
			// or group just above.
			int countToMoveUp = this.GetCountToMoveUp(selectedItem);
				
			try
			{
				ArrayList itemRangeToMove = new ArrayList();
				// The model is updated first; the list rows are then moved to match.
				itemInfo.ItemBase.MoveUp();
				for (int i = index; i < index + groupCount; ++i)
				{
					itemRangeToMove.Add(lv.Items[i]);
				}
				foreach(ListViewItem item in itemRangeToMove)
				{
					// The handler is detached once per removed row so removals don't re-run the
					// button-state logic on a half-moved list; the insert loop attaches it again
					// the same number of times.
					m_lvTempSurvey.SelectedIndexChanged -= new EventHandler(m_lvTempSurvey_SelectedIndexChanged);;
					item.Remove();
				}
				foreach(ListViewItem item in itemRangeToMove)
				{
						// countToMoveUp drops by one per row, so each row goes one slot below the
						// last: a three-row group at index 5 under a plain item gets inserted at
						// 4, 5 and 6 (5-1, 5-0, 5+1).
						lv.Items.Insert(
							(index - countToMoveUp), item);
						m_lvTempSurvey.SelectedIndexChanged += new EventHandler(m_lvTempSurvey_SelectedIndexChanged);
						--countToMoveUp;
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
			// Reselecting the moved row raises SelectedIndexChanged again, which updates the Up,
			// Down and Edit buttons for its new position.
			lv.SelectedItems.Clear();
			selectedItem.Selected = true;
		}

		/// <summary>
		/// Mirror of buttonUp_Click: moves the selected row or group down past the next item or
		/// group, in the model and in the list.
		/// </summary>
		private void buttonDown_Click(object sender, System.EventArgs e)
		{
			ListView lv = m_lvTempSurvey;

			ListViewItem selectedItem = lv.SelectedItems[0];
			SurveyItemInfo itemInfo = (SurveyItemInfo)selectedItem.Tag;
			int index = selectedItem.Index;
			int groupCount = this.GetGroupCount(selectedItem);
			int countToMoveDown = this.GetCountToMoveDown(selectedItem);
				
			try
			{
				ArrayList itemRangeToMove = new ArrayList();
				itemInfo.ItemBase.MoveDown();

				for (int i = index; i < index + groupCount; ++i)
				{
					itemRangeToMove.Add(lv.Items[i]);
				}
				foreach(ListViewItem item in itemRangeToMove)
				{
					m_lvTempSurvey.SelectedIndexChanged -= new EventHandler(m_lvTempSurvey_SelectedIndexChanged);;
					item.Remove();
				}
				foreach(ListViewItem item in itemRangeToMove)
				{
					// After the group's rows are removed the list is shorter, so a target at or
					// past the end has to be appended. Example: a header at 2 with its child at 3,
					// then a plain row at 4: after removal there are 3 rows, so targets 3 and 4
					// are both appended.
					if (((index + countToMoveDown) >= lv.Items.Count))
					{
						m_lvTempSurvey.Items.Add(item);
					}
					else
					{
						lv.Items.Insert(index + countToMoveDown, item);
					}
					m_lvTempSurvey.SelectedIndexChanged += new EventHandler(m_lvTempSurvey_SelectedIndexChanged);;
					// Rising by one per row keeps the group's rows in their original order at the
					// new position.
					++countToMoveDown;
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
			lv.SelectedItems.Clear();
			selectedItem.Selected = true;
		}

		/// <summary>
		/// Opens the item dialog, seeded with the selected row's type and whether it is a child
		/// row, then creates the chosen item in the working copy and adds a matching row to the
		/// list.
		/// </summary>
		private void buttonNewItem_Click(object sender, System.EventArgs e)
		{
			ListView lv = m_lvTempSurvey;
			SurveyItemType currentSelectedItemType = default(SurveyItemType);
			SurveyItemInfo lvSelectedItemInfo = null;
			bool isSubCategory = false;

			// The placeholder row has a null ItemBase, so selecting it counts as having nothing
			// selected.
			if (0 < lv.SelectedItems.Count && null != ((SurveyItemInfo)lv.SelectedItems[0].Tag).ItemBase)
			{
				ListViewItem selectedLVItem = lv.SelectedItems[0];
				lvSelectedItemInfo = (SurveyItemInfo)selectedLVItem.Tag;
				currentSelectedItemType = lvSelectedItemInfo.ItemBase.Type;
				isSubCategory = lvSelectedItemInfo.IsSubItem;
			}

			// The third argument is false here and true in buttonEdit_Click, and no existing item
			// is passed; the same dialog class serves both create and edit.
			AdministerSurveyInsertNewItem dialog = new AdministerSurveyInsertNewItem(currentSelectedItemType, 
				isSubCategory, false, null, this.Icon);
			dialog.ShowDialog();
			if (DialogResult.OK == dialog.DialogResult)
			{
				SurveyItemBase newItem = null;
				int indexNumber = -1;

				try
				{
					switch (dialog.CreatedItemType)
					{
						case SurveyItemType.IndividualCheckBox:
							// A check box inside a group goes into the group's CheckBoxes list; a
							// stand-alone one goes into the top-level item list.
							if (dialog.IsCreatedItemSubItem)
							{
								SurveyItemBase checkBoxParent = null;
								// With a child row selected, the new box joins that child's group,
								// either before the selected child (AboveSelected) or at the end
								// (AddChild). With a group header selected it is always appended
								// to that group.
								if (isSubCategory)
								{
									checkBoxParent = ((SurveyItemGroupCheckBox)lvSelectedItemInfo.ItemBase).Parent;
									if (NewItemInsertType.AboveSelected == dialog.CreatedItemInsertType)
									{
										indexNumber = ((SurveyItemCheckBoxGroup)checkBoxParent).CheckBoxes.IndexOf(
											(SurveyItemGroupCheckBox)lvSelectedItemInfo.ItemBase);
									}
									if (NewItemInsertType.AddChild == dialog.CreatedItemInsertType)
									{
										indexNumber = ((SurveyItemCheckBoxGroup)checkBoxParent).CheckBoxes.Count;
									}
								}
								else
								{
									checkBoxParent = lvSelectedItemInfo.ItemBase;
									indexNumber = ((SurveyItemCheckBoxGroup)checkBoxParent).CheckBoxes.Count;
								}

								// The -1 passed to the constructor here and for every other new
								// item is the same placeholder value in each case; the item's
								// position comes from the Insert that follows.
								newItem = new SurveyItemGroupCheckBox((SurveyItemCheckBoxGroup)checkBoxParent, -1, 
									dialog.CreatedItemCheckBoxLabel,
									dialog.CreatedItemCheckBoxChecked, null);
								((SurveyItemCheckBoxGroup)checkBoxParent).CheckBoxes.Insert(indexNumber, (SurveyItemGroupCheckBox)newItem);

								ListViewItem lvItem = CreateListViewItem(
									((SurveyItemType)dialog.CreatedItemType).ToString(),
									dialog.CreatedItemCheckBoxLabel,
									null, dialog.CreatedItemCheckBoxChecked? "Selected" : "Not Selected", null, true, new SurveyItemInfo(true, false, newItem));

								InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							}
							else
							{
								// Top-level items get their position from GetIndexNumber, which
								// indexes the survey's top-level list rather than list rows.
								indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
								newItem = new SurveyItemIndividualCheckBox(
									m_tempSurvey.SurveyItems, -1,
									dialog.CreatedItemStandardLabel,
									dialog.CreatedItemStandardChecked, dialog.CreatedItemStandardToolTip);
								m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

								ListViewItem lvItem = CreateListViewItem(
									((SurveyItemType)dialog.CreatedItemType).ToString(),
									dialog.CreatedItemStandardLabel,
									null, dialog.CreatedItemStandardChecked? "Selected" : "Not Selected", 
									null, false, new SurveyItemInfo(false, false, newItem));

								InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							}
							break;
						case SurveyItemType.CheckBoxGroup:
						{
							indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
							newItem = new SurveyItemCheckBoxGroup(m_tempSurvey.SurveyItems, -1,
								dialog.CreatedItemStandardLabel, dialog.CreatedItemStandardToolTip, 
								dialog.CreatedItemStandardRequired);
							m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardRequired, 
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardToolTip, false,
								new SurveyItemInfo(false, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
						case SurveyItemType.Label:
						{
							indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
							newItem = new SurveyItemLabel(m_tempSurvey.SurveyItems, -1,
								dialog.CreatedItemStandardLabel);
							m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemStandardLabel, 
								dialog.CreatedItemStandardRequired, 
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardToolTip, false,
								new SurveyItemInfo(false, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
						case SurveyItemType.RadioButton:
						{
							SurveyItemBase radioButtonParent = null;
							// Radio buttons can only live in a radio button group, so the parent
							// comes from the selected child row or the selected group header, as
							// for grouped check boxes above.
							if (isSubCategory)
							{
								radioButtonParent = ((SurveyItemRadioButton)lvSelectedItemInfo.ItemBase).Parent;
								if (NewItemInsertType.AboveSelected == dialog.CreatedItemInsertType)
								{
									indexNumber = ((SurveyItemRadioButtonGroup)radioButtonParent).RadioButtons.IndexOf(
										(SurveyItemRadioButton)lvSelectedItemInfo.ItemBase);
								}
								if (NewItemInsertType.AddChild == dialog.CreatedItemInsertType)
								{
									indexNumber = ((SurveyItemRadioButtonGroup)radioButtonParent).RadioButtons.Count;
								}
							}
							else
							{
								radioButtonParent = (SurveyItemRadioButtonGroup)lvSelectedItemInfo.ItemBase;
								indexNumber = ((SurveyItemRadioButtonGroup)radioButtonParent).RadioButtons.Count;
							}
							newItem = new SurveyItemRadioButton((SurveyItemRadioButtonGroup)radioButtonParent, -1, 
								dialog.CreatedItemRadioButtonLabel,
								dialog.CreatedItemRadioButtonChecked);
							((SurveyItemRadioButtonGroup)radioButtonParent).RadioButtons.Insert(indexNumber, (SurveyItemRadioButton)newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemRadioButtonLabel,
								null, dialog.CreatedItemRadioButtonChecked? "Selected" : "Not Selected",
								null, true, new SurveyItemInfo(true, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
						case SurveyItemType.RadioButtonGroup:
						{
							indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
							newItem = new SurveyItemRadioButtonGroup(m_tempSurvey.SurveyItems, -1, 
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardRequired, dialog.CreatedItemStandardToolTip);
							m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemStandardLabel, 
								dialog.CreatedItemStandardRequired,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardToolTip,
								false, new SurveyItemInfo(false, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
						case SurveyItemType.TextArea:
						{
							indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
							newItem = new SurveyItemTextArea(m_tempSurvey.SurveyItems, -1,
								dialog.CreatedItemStandardLabel, dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardRequired, dialog.CreatedItemStandardToolTip);
							m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardRequired,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardToolTip,
								false, new SurveyItemInfo(false, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
						case SurveyItemType.TextBox:
						{
							indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
							newItem = new SurveyItemTextBox(m_tempSurvey.SurveyItems, -1,
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardRequired, dialog.CreatedItemStandardToolTip);
							m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardRequired,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardToolTip, false,
								new SurveyItemInfo(false, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
						case SurveyItemType.VisitorEmailAddress:
						{
							indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
							// The last argument is false when the working copy is either API
							// log-on type and true for every other survey type.
							newItem = new SurveyItemVisitorEmailAddress(
								m_tempSurvey.SurveyItems, -1,
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardRequired, dialog.CreatedItemStandardToolTip,
								SurveyType.APILogOn != m_tempSurvey.Type && 
								SurveyType.APILogOnNew != m_tempSurvey.Type);
								
							m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardRequired,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardToolTip, false,
								new SurveyItemInfo(false, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
						case SurveyItemType.VisitorName:
						{
							indexNumber = GetIndexNumber(dialog, lvSelectedItemInfo);
							newItem = new SurveyItemVisitorName(m_tempSurvey.SurveyItems, -1,
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardRequired, dialog.CreatedItemStandardToolTip);
							m_tempSurvey.SurveyItems.Insert(indexNumber, newItem);

							ListViewItem lvItem = CreateListViewItem(
								((SurveyItemType)dialog.CreatedItemType).ToString(),
								dialog.CreatedItemStandardLabel,
								dialog.CreatedItemStandardRequired,
								dialog.CreatedItemStandardDefaultValue, 
								dialog.CreatedItemStandardToolTip, false,
								new SurveyItemInfo(false, false, newItem));
							InsertCreatedItemIntoListView(lvItem, dialog.CreatedItemInsertType);
							break;
						}
					}

				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Puts a newly created row into m_lvTempSurvey at the place matching the dialog's insert
		/// choice, replacing the placeholder row when it is the only row. numItems is the last row
		/// index before the insert.
		/// </summary>
		private void InsertCreatedItemIntoListView(ListViewItem newItem, NewItemInsertType insertType)
		{
			ListView lv = m_lvTempSurvey;
			int numItems = lv.Items.Count - 1;
			switch (insertType)
			{
				case NewItemInsertType.Top:
					// A lone row with a null ItemBase is the "no survey items" placeholder, which
					// must give way to the first real item.
					if (1 == lv.Items.Count && null == ((SurveyItemInfo)lv.Items[0].Tag).ItemBase)
					{
						lv.Items.RemoveAt(0);
					}
					lv.Items.Insert(0, newItem);
					break;
				case NewItemInsertType.Bottom:
					if (1 == lv.Items.Count && null == ((SurveyItemInfo)lv.Items[0].Tag).ItemBase)
					{
						lv.Items.RemoveAt(0);
					}		
					lv.Items.Add(newItem);
					break;
				case NewItemInsertType.AboveSelected:
					if (1 == lv.Items.Count && null == ((SurveyItemInfo)lv.Items[0].Tag).ItemBase)
					{
						lv.Items.RemoveAt(0);
						lv.Items.Add(newItem);
					}
					else if (((SurveyItemInfo)lv.Items[lv.SelectedIndices[0]].Tag).IsEmptySubItemList)
					{
						// We want to replace the "Empty sub item list" item with our new sub item
						int index = lv.SelectedIndices[0];
						lv.Items.RemoveAt(index);
						if (numItems == index)
						{
							lv.Items.Add(newItem);
						}
						else
						{
							lv.Items.Insert(index, newItem);
						}
						
					}
					else
					{
						// Inserting at the selected index pushes the selected row down, so the new
						// row ends up directly above it.
						lv.Items.Insert(lv.SelectedIndices[0], newItem);
					}
					break;
				// Adds the new row after the last child of the group: it scans down from the
				// selection and stops at the first non-child row other than the selection itself.
				// Example: header at 3, child at 4, plain item at 5 gives an insert at 5.
				case NewItemInsertType.AddChild:
					bool itemInserted = false;

					ListViewItem selectedItem = lv.SelectedItems[0];
					for (int i = lv.SelectedIndices[0]; i <= numItems; ++i)
					{
						ListViewItem lvItem = lv.Items[i];
						if (!(((SurveyItemInfo)lvItem.Tag).IsSubItem) && (lvItem != selectedItem))
						{
							lv.Items.Insert(i, newItem);
							itemInserted = true;
							break;
						}
						if (((SurveyItemInfo)lvItem.Tag).IsEmptySubItemList)
						{
							lv.Items.RemoveAt(i);
							// When the marker was the last row, the loop exits without inserting
							// and the Add below appends the row instead.
							if (numItems <= i) break;

							lv.Items.Insert(i, newItem);
							itemInserted = true;
							break;
						}
					}
					// No later top-level row was found, so the group runs to the end of the list
					// and the row is appended.
					if (!itemInserted)
					{
						lv.Items.Add(newItem);
					}
					break;
			}
		}

		/// <summary>
		/// Builds a five-column row: type, label, required, default value and tool tip.
		/// buttonEdit_Click later updates SubItems 1 to 4 by these positions.
		/// </summary>
		private ListViewItem CreateListViewItem(
			string type, string label, object required, string defaultValue, string toolTip, bool isSubItem, 
            SurveyItemInfo itemInfo)
		{
			string requiredString;
			// required is an object so types without a required flag can pass null and show "N/A";
			// any non-null value must be a bool or the cast throws.
			if (null == required)
			{
				requiredString = "N/A";
			}
			else
			{
				requiredString = ((bool)required == true) ? "Yes" : "No";
			}

			// Child rows get five leading spaces in the Type column so they show as indented under
			// their group.
			type = string.Format("{0}{1}", (isSubItem)? "     " : "", type);
			ListViewItem item = new ListViewItem(type);
			item.SubItems.Add(label);
			item.SubItems.Add(requiredString);
			item.SubItems.Add(defaultValue == null? "N/A" : defaultValue);
			item.SubItems.Add(toolTip == null? "N/A" : toolTip);
			item.Tag = itemInfo;
			return item;
		}

		/// <summary>
		/// Opens a survey preview page in Internet Explorer, after first asking the operator to
		/// confirm the server address.
		/// </summary>
		private void ViewUrlInIE(Survey survey)
		{
			string pathToIE = "C:\\Program Files\\Internet Explorer\\iexplore.exe";
			// Without the executable at this fixed path the method warns and returns before the
			// URL prompt is shown.
			if (!File.Exists(pathToIE))
			{
				MessageBox.Show("Failed to locate Internet Explorer, can not generate preview",
					"Can't find IE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			GetPreviewURLDlg dialog = new GetPreviewURLDlg(m_previewURL, this.Icon);
			if (DialogResult.OK == dialog.ShowDialog())
			{
				// The address the operator confirms is kept and offered again on the next preview.
				m_previewURL = dialog.URL;
				// The query string carries the account, site and queue database IDs and the survey
				// type as its integer value; for the working copy this is the "New" type set by
				// SetTempSurveyType.
				string url = string.Format("{0}/SightmaxAgentInterface/PreChatSurvey.aspx?accountID={1}&" +
					"siteID={2}&queueID={3}&preview=Yes&previewType={4}",
					dialog.URL,
					m_callQueue.Website.AccountData.SharedData.DataBaseID,
					m_callQueue.Website.SharedData.DataBaseID,
					m_callQueue.SharedData.DataBaseID,
					(int)survey.Type);

				// Embedded double quotes become %22 so that the URL reaches the browser as a
				// single quoted argument.
				ProcessStartInfo psi = new ProcessStartInfo(
					pathToIE, 
					"\"" + url.Replace("\"", "%22") + "\"");
				Process.Start(psi);
			}
		}

		/// <summary>
		/// Deletes the selected item, or a group with all its child rows, from the working copy and
		/// the list; the placeholder row or an empty selection is ignored.
		/// </summary>
		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			ListView lv = m_lvTempSurvey;
			if (lv.SelectedItems.Count < 1 || null == ((SurveyItemInfo)lv.SelectedItems[0].Tag).ItemBase)
			{
				return;
			}

			ListViewItem selectedItem = lv.SelectedItems[0];
			SurveyItemInfo itemInfo = (SurveyItemInfo)selectedItem.Tag;
			int groupCount = GetGroupCount(selectedItem);
			int index = selectedItem.Index;
			bool doItem = false;
			string confirmationMessage = null;
			if (checkBoxConfirmDeleteItem.Checked)
			{
				// groupCount above 1 means a header with children, which gets the stronger
				// warning.
				if (1 < groupCount)
				{
					confirmationMessage = "You are about to delete a survey group and all of its child items "+
						"do you wish to continue?";
				}
				else
				{
					confirmationMessage = "You are about to delete a survey item do you wish to continue?";
				}
				if (DialogResult.OK == MessageBox.Show(confirmationMessage, "Are you sure?", 
					MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
				{
					doItem = true;
				}
			}
			else
			{
				doItem = true;
			}

			if (doItem)
			{	
				itemInfo.ItemBase.Delete();				
				// Each RemoveAt at the same index pulls the next row up into that slot, so
				// groupCount calls remove the header and all its children.
				for (int i=1; i <= groupCount; ++i)
				{
					lv.Items.RemoveAt(index);
				}
				if (0 < lv.Items.Count)
				{
					// Selecting the first row raises SelectedIndexChanged, which refreshes the
					// button states.
					lv.Items[0].Selected = true;
				}
			}
		}

		/// <summary>
		/// Turns a data-row value into a string: DBNull gives "", a string comes back as is, and
		/// any other type gives null through the "as" cast.
		/// </summary>
		private string GetStringFromDataRowValue(object value)
		{
			if (DBNull.Value != value)
			{
				return value as string;
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Reopens the item dialog on the selected item in edit mode and writes the changed fields
		/// back to both the survey item and its row cells.
		/// </summary>
		private void buttonEdit_Click(object sender, System.EventArgs e)
		{
			ListView lv = m_lvTempSurvey;
			ListViewItem selectedItem = lv.SelectedItems[0];
			SurveyItemInfo itemInfo = (SurveyItemInfo)selectedItem.Tag;

            // The placeholder row has no item behind it, so there is nothing to edit.
            if (null == itemInfo.ItemBase) return;
            bool isSubCategory = itemInfo.IsSubItem;
            SurveyItemBase surveyItem = itemInfo.ItemBase;
            SurveyItemType itemType = surveyItem.Type;

            AdministerSurveyInsertNewItem dialog = new AdministerSurveyInsertNewItem(itemType, 
                isSubCategory, true, surveyItem, this.Icon);
			dialog.ShowDialog();
			if (dialog.DialogResult == DialogResult.OK)
			{
				try
				{
					switch (itemType)
					{
						case SurveyItemType.IndividualCheckBox:
						{
							// Child check boxes in a group are reported with the
							// IndividualCheckBox type, so the sub-item flag decides which class to
							// cast to and which dialog fields to read.
							if (isSubCategory)
							{
								SurveyItemGroupCheckBox newItem = (SurveyItemGroupCheckBox)surveyItem;
								newItem.Label = dialog.CreatedItemCheckBoxLabel;
								newItem.IsChecked = dialog.CreatedItemCheckBoxChecked;
								// SubItems[1] is the Label column and SubItems[3] the Default
								// Value column, which holds the checked state for check boxes and
								// radio buttons.
								selectedItem.SubItems[1].Text = newItem.Label;
								selectedItem.SubItems[3].Text = 
									(newItem.IsChecked? "Checked" : "Unchecked");
							}
							else
							{
								SurveyItemIndividualCheckBox newItem = (SurveyItemIndividualCheckBox)surveyItem;
								newItem.Label = dialog.CreatedItemStandardLabel;
								newItem.IsChecked = dialog.CreatedItemStandardChecked;
								selectedItem.SubItems[1].Text = newItem.Label;
								selectedItem.SubItems[3].Text = 
									(newItem.IsChecked? "Checked" : "Unchecked");
							}
							break;
						}
						case SurveyItemType.CheckBoxGroup:
						{
							SurveyItemCheckBoxGroup newItem = (SurveyItemCheckBoxGroup)surveyItem;
							newItem.Label = dialog.CreatedItemStandardLabel;
							newItem.IsRequired = dialog.CreatedItemStandardRequired;
							newItem.ToolTip = dialog.CreatedItemStandardToolTip;

							selectedItem.SubItems[1].Text = newItem.Label;
							selectedItem.SubItems[2].Text = 
								(newItem.IsRequired == true) ? "Yes" : "No";
							selectedItem.SubItems[4].Text = newItem.ToolTip;
							break;
						}
						case SurveyItemType.Label:
						{
							SurveyItemLabel newItem = (SurveyItemLabel)surveyItem;
							newItem.Label = dialog.CreatedItemStandardLabel;
							
							selectedItem.SubItems[1].Text = newItem.Label;
							break;
						}
						case SurveyItemType.RadioButton:
						{
							SurveyItemRadioButton newItem = (SurveyItemRadioButton)surveyItem;
							newItem.Label = dialog.CreatedItemRadioButtonLabel;
							newItem.IsChecked = dialog.CreatedItemRadioButtonChecked;
								
							selectedItem.SubItems[1].Text = newItem.Label;
							selectedItem.SubItems[3].Text = 
								(newItem.IsChecked? "Checked" : "Unchecked");
							break;
						}
						case SurveyItemType.RadioButtonGroup:
						{
							SurveyItemRadioButtonGroup newItem = (SurveyItemRadioButtonGroup)surveyItem;
							newItem.Label = dialog.CreatedItemStandardLabel;
							newItem.ToolTip = dialog.CreatedItemStandardToolTip;
							newItem.IsRequired = dialog.CreatedItemStandardRequired;

							selectedItem.SubItems[1].Text = newItem.Label;
							selectedItem.SubItems[2].Text = 
								(newItem.IsRequired == true) ? "Yes" : "No";
							selectedItem.SubItems[4].Text = newItem.ToolTip;
							break;
						}
						case SurveyItemType.TextArea:
						{
							SurveyItemTextArea newItem = (SurveyItemTextArea)surveyItem;
							newItem.Label = dialog.CreatedItemStandardLabel;
							newItem.Value = dialog.CreatedItemStandardDefaultValue;
							newItem.ToolTip = dialog.CreatedItemStandardToolTip;
							newItem.IsRequired = dialog.CreatedItemStandardRequired;
								
							selectedItem.SubItems[1].Text = newItem.Label;
							selectedItem.SubItems[2].Text = 
								(newItem.IsRequired == true) ? "Yes" : "No";
							selectedItem.SubItems[3].Text = newItem.Value;
							selectedItem.SubItems[4].Text = newItem.ToolTip;
							break;
						}
						case SurveyItemType.TextBox:
						{
							SurveyItemTextBox newItem = (SurveyItemTextBox)surveyItem;
							newItem.Label = dialog.CreatedItemStandardLabel;
							newItem.Value = dialog.CreatedItemStandardDefaultValue;
							newItem.ToolTip = dialog.CreatedItemStandardToolTip;
							newItem.IsRequired = dialog.CreatedItemStandardRequired;

							selectedItem.SubItems[1].Text = newItem.Label;
							selectedItem.SubItems[2].Text = 
								(newItem.IsRequired == true) ? "Yes" : "No";
							selectedItem.SubItems[3].Text = newItem.Value;
							selectedItem.SubItems[4].Text = newItem.ToolTip;
							break;
						}
						case SurveyItemType.VisitorEmailAddress:
						{
							SurveyItemVisitorEmailAddress newItem = (SurveyItemVisitorEmailAddress)surveyItem;
							newItem.Label = dialog.CreatedItemStandardLabel;
							newItem.Value = dialog.CreatedItemStandardDefaultValue;
							newItem.ToolTip = dialog.CreatedItemStandardToolTip;
							newItem.IsRequired = dialog.CreatedItemStandardRequired;

							selectedItem.SubItems[1].Text = newItem.Label;
							selectedItem.SubItems[2].Text = 
								(newItem.IsRequired == true) ? "Yes" : "No";
							selectedItem.SubItems[3].Text = newItem.Value;
							selectedItem.SubItems[4].Text = newItem.ToolTip;
							break;
						}
						case SurveyItemType.VisitorName:
						{
							SurveyItemVisitorName newItem = (SurveyItemVisitorName)surveyItem;
							newItem.Label = dialog.CreatedItemStandardLabel;
							newItem.Value = dialog.CreatedItemStandardDefaultValue;
							newItem.ToolTip = dialog.CreatedItemStandardToolTip;
							newItem.IsRequired = dialog.CreatedItemStandardRequired;

							selectedItem.SubItems[1].Text = newItem.Label;
							selectedItem.SubItems[2].Text = 
								(newItem.IsRequired == true) ? "Yes" : "No";
							selectedItem.SubItems[3].Text = newItem.Value;
							selectedItem.SubItems[4].Text = newItem.ToolTip;
							break;
						}
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(ex.ToString());
				}
			}
		}

		/// <summary>
		/// Turns the dialog's insert choice into an index in the working copy's top-level item
		/// list. Bottom gives Count, Top gives 0 and AboveSelected gives the selected item's own
		/// index; anything else returns -1.
		/// </summary>
		private int GetIndexNumber(AdministerSurveyInsertNewItem dialog, SurveyItemInfo itemInfo)
		{
			int indexNumber = -1;

			// With no row selected, AboveSelected has no reference item and so falls through to
			// -1.
			if (null == itemInfo)
			{
				switch(dialog.CreatedItemInsertType)
				{
					case NewItemInsertType.Bottom:
						indexNumber = m_tempSurvey.SurveyItems.Count;
						break;
					case NewItemInsertType.Top:
						indexNumber = 0;
						break;
				}
			}
			else
			{
				switch(dialog.CreatedItemInsertType)
				{
					case NewItemInsertType.Bottom:
						indexNumber = m_tempSurvey.SurveyItems.Count;
						break;
					case NewItemInsertType.Top:
						indexNumber = 0;
						break;
					case NewItemInsertType.AboveSelected:
						indexNumber = m_tempSurvey.SurveyItems.IndexOf(itemInfo.ItemBase);
						break;
				}
			}
			return indexNumber;
		}

		/// <summary>
		/// Sends the working copy to the server as the preview survey for this queue, then opens
		/// the preview; any failure in either step is traced and shown to the operator.
		/// </summary>
		private void buttonPreview_Click(object sender, System.EventArgs e)
		{
			try
			{
				m_guiData.SetPreviewSurvey(m_callQueue, m_tempSurvey);
				this.ViewUrlInIE(m_tempSurvey);
			}
			catch (Exception ex)
			{
                Trace.WriteLine(ex.ToString());
				MessageBox.Show(ex.Message, "Failed to generate survey preview.",
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		/// <summary>
		/// Publishes the working copy as the queue's live survey, optionally asking the server to
		/// delete the old one, then reloads both lists.
		/// </summary>
		private void buttonReplace_Click(object sender, System.EventArgs e)
		{
			// An empty survey only gets a warning: answering Yes carries on with the replacement
			// anyway.
			if (0 == m_tempSurvey.SurveyItems.Count)
			{
				System.Windows.Forms.DialogResult result = MessageBox.Show(
					"A survey must have at least one survey item in it.", "Survey Error",
					MessageBoxButtons.YesNo, MessageBoxIcon.Stop);
				if (DialogResult.Yes != result)
				{
					return;
				}
			}

			try
			{
				System.Windows.Forms.DialogResult result = MessageBox.Show(
					"Are you sure you want to replace your current survey?",
					"Confirm Survey Replacement", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if (DialogResult.Yes == result)
				{
					// Saved with the live survey's base type; the finally block switches the
					// working copy back to its "New" type afterwards.
					m_tempSurvey.Type = m_liveSurvey.Type;

					// If this save to the database fails we don't want to replace the current survey
					int surveyID;
					// Returns whether the old survey was actually deleted and gives back the new
					// survey's database ID; an exception here skips every step after it, leaving
					// the live survey and both lists as they were.
					bool isOldLiveSurveyDeleted = m_guiData.ReplaceSurvey(
						m_callQueue, m_tempSurvey, this.checkBoxDeleteExistingSurvey.Checked, out surveyID);
					m_tempSurvey.DatabaseID = surveyID;

					// Replace old survey and reload the survey.
					m_liveSurvey = m_tempSurvey.CreateCopyOfSurvey();
					
					// Both lists are loaded from the working copy, which now matches the new live
					// survey.
					LoadSurvey(m_lvCurrentSurvey, m_tempSurvey);
					LoadSurvey(m_lvTempSurvey, m_tempSurvey);

					// When deletion was requested but not done, the message gives the reason
					// stated here; otherwise it just reports whether the old survey was deleted.
					System.Windows.Forms.MessageBox.Show(
						"Successfully updated server with new survey.\r\n\r\n" +
						"The old survey was " + (isOldLiveSurveyDeleted? "deleted" : "not deleted") +
						(this.checkBoxDeleteExistingSurvey.Checked && !isOldLiveSurveyDeleted? 
						" because the database contains visitor responses to the survey." : "."), 
						"Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
			finally
			{
				// Runs on success, on No and on failure alike. It still works after a replacement
				// because the new live copy carries the base type set above.
				this.SetTempSurveyType();
			}
		}

		/// <summary>
		/// Event entry point for the temp list's selection changes; exceptions from the
		/// button-state logic are only traced.
		/// </summary>
		private void m_lvTempSurvey_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				SelectedIndexChanged();
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		/// <summary>
		/// Enables or disables Edit, Up, Down and Delete so that moves never break a group apart. A
		/// child row can only move within its own group, and a header moves together with its
		/// children.
		/// </summary>
		private void SelectedIndexChanged()
		{
			// Based on time constraints this was changed to do no error checking for out of index or invalid cast errors.
			int numSelected = m_lvTempSurvey.SelectedItems.Count;

			if (0 == numSelected)
			{
				this.buttonEdit.Enabled = false;
			}
			if (1 == numSelected)
			{
				int index = m_lvTempSurvey.SelectedIndices[0];
				int itemCount = m_lvTempSurvey.Items.Count - 1;


				bool isSubItem = ((SurveyItemInfo)m_lvTempSurvey.SelectedItems[0].Tag).IsSubItem;
				// The Edit button stays off only for a child row that is also an empty-list
				// marker.
				if (isSubItem && 
					((SurveyItemInfo)m_lvTempSurvey.SelectedItems[0].Tag).IsEmptySubItemList)
				{
						this.buttonEdit.Enabled = false;
				}
				else
				{
					this.buttonEdit.Enabled = true;
				}


				// Check to see if first item selected
				if (0 == index)
				{
					this.buttonUp.Enabled = false;
				}
				else
				{
					// If the row above is a child row, moving up is allowed: a child swaps with
					// its sibling, and a top-level item jumps over the whole group above.
					if (((SurveyItemInfo)m_lvTempSurvey.Items[index - 1].Tag).IsSubItem)
					{
						if (isSubItem)
						{
							this.buttonUp.Enabled = true;
						}
						else
						{
							this.buttonUp.Enabled = true;
						}
					}
					else
					{
						if (isSubItem)
						{
							// A child row directly under its header is already first in its group
							// and cannot move up.
							this.buttonUp.Enabled = false;
						}
						else
						{
							this.buttonUp.Enabled = true;
						}
					}
				}

				// Check to see if last item selected
				if (index == itemCount)
				{
					this.buttonDown.Enabled = false;
				}
				else
				{
					if (((SurveyItemInfo)m_lvTempSurvey.Items[index + 1].Tag).IsSubItem)
					{
						if (isSubItem)
						{
							this.buttonDown.Enabled = true;
						}
						else
						{
							// A header with children can only move down if another top-level row
							// follows its children; if the group is last in the list, Down stays
							// off.
							int nextIndex = index + 1;
							bool nonSubFound = false;
							while (nextIndex <= itemCount)
							{
								SurveyItemInfo info = (SurveyItemInfo)m_lvTempSurvey.Items[nextIndex++].Tag;
								if (!info.IsSubItem)
								{
									nonSubFound = true;
									break;
								}
							}

							if (nonSubFound)
							{
								this.buttonDown.Enabled = true;
							}
							else 
							{
								this.buttonDown.Enabled = false;
							}
						}
					}
					else
					{
						if (isSubItem)
						{
							// A child row followed by a top-level row is the last child of its
							// group.
							this.buttonDown.Enabled = false;
						}
						else
						{
							this.buttonDown.Enabled = true;
						}
					}
				}

				// Can always delete if numSelected == 1
				this.buttonDelete.Enabled = true;
			}
			else
			{
				this.buttonUp.Enabled = false;
				this.buttonDown.Enabled = false;
				this.buttonDelete.Enabled = false;
			}
		}

		/// <summary>
		/// Counts how many rows the selection must jump when moving up: 1 for a child row or when a
		/// plain item is above, otherwise the whole group above. Example: header at 0, children at
		/// 1 and 2, selected plain row at 3 gives 3. Up is disabled at index 0, which keeps
		/// lv.Items[-1] from being read.
		/// </summary>
		private int GetCountToMoveUp(ListViewItem selectedItem)
		{
			ListView lv = m_lvTempSurvey;

			int selectedIndex = selectedItem.Index;
			int numberToMoveUp = 0;
			SurveyItemInfo itemInfo = (SurveyItemInfo)selectedItem.Tag;
			if (itemInfo.IsSubItem)
			{
				numberToMoveUp = 1;
			}
			else
			{
				int nextIndex = selectedIndex - 1;
				if (((SurveyItemInfo)lv.Items[nextIndex].Tag).IsSubItem)
				{
					++numberToMoveUp;
					// The post-decrement means each pass reads the row before the one just
					// checked; the count grows until the header of the group above is reached and
					// counted.
					while (0 <= nextIndex--)
					{
						SurveyItemInfo info = ((SurveyItemInfo)lv.Items[nextIndex].Tag);
						if (info.IsSubItem)
						{
							++numberToMoveUp;	
						}
						else
						{
							++numberToMoveUp;
							break;
						}
					}
				}
				else
				{
					numberToMoveUp = 1;
				}
			}
			return numberToMoveUp;
		}

		/// <summary>
		/// Counts how many rows the selection must jump when moving down: 1 for a child row,
		/// otherwise the size of the next top-level item or group, skipping over the selection's
		/// own children first.
		/// </summary>
		private int GetCountToMoveDown(ListViewItem selectedItem)
		{
			ListView lv = m_lvTempSurvey;
			int selectedIndex = selectedItem.Index;
			int lastIndex = lv.Items.Count - 1;
			SurveyItemInfo itemInfo = (SurveyItemInfo)selectedItem.Tag;
			int numberToMoveDown = 0;
			if (itemInfo.IsSubItem)
			{
				numberToMoveDown = 1;
			}
			else
			{
				int nextIndex = selectedIndex + 1;
				if (((SurveyItemInfo)lv.Items[nextIndex].Tag).IsSubItem)
				{
					// The post-increment means the first row read is one past the current
					// nextIndex. Example: header at 2, child at 3, plain row at 4 reads row 4 and
					// returns its group count of 1.
					while (lastIndex >= nextIndex++)
					{
						ListViewItem nextLVItem = lv.Items[nextIndex];
						SurveyItemInfo info = (SurveyItemInfo)nextLVItem.Tag;
						if (!info.IsSubItem)
						{
							numberToMoveDown = GetGroupCount(nextLVItem);
							break;
						}
					}
				}
				else
				{
					numberToMoveDown = GetGroupCount(lv.Items[nextIndex]);
				}
			}
			return numberToMoveDown;
		}

		

		/// <summary>
		/// Size of the block of rows that starts at the given row: 1 for a child row, or 1 plus the
		/// run of child rows that directly follows a top-level row.
		/// </summary>
		private int GetGroupCount(ListViewItem selectedItem)
		{
			ListView lv = m_lvTempSurvey;
			int numberGrouped = 0;
			
			SurveyItemInfo itemInfo = (SurveyItemInfo)selectedItem.Tag;
			if (itemInfo.IsSubItem)
			{
				numberGrouped = 1;
			}
			else
			{
				numberGrouped++;
				int lastIndex = lv.Items.Count - 1;
				int index = selectedItem.Index + 1;
				for (; index <= lastIndex; ++index)
				{
					itemInfo = (SurveyItemInfo)lv.Items[index].Tag;
					if (!itemInfo.IsSubItem)
					{
						break;
					}
					numberGrouped++;
				}
			}

			return numberGrouped;
		}

		/// <summary>
		/// Tag stored on every list row, linking it to its survey item and marking whether it is a
		/// child row of a group or an empty-list marker; a null ItemBase marks the "no survey
		/// items" placeholder. Its values are fixed at construction.
		/// </summary>
		internal class SurveyItemInfo
		{
			internal SurveyItemInfo(bool isSubItem, bool isEmptySubItemList, SurveyItemBase itemBase)
			{
				m_isSubItem = isSubItem;
				m_isEmptySubItemList = isEmptySubItemList;
				m_itemBase = itemBase;
			}

			internal bool IsSubItem
			{
				get { return m_isSubItem; }
			}

			internal bool IsEmptySubItemList
			{
				get { return m_isEmptySubItemList; }
			}

			internal SurveyItemBase ItemBase
			{
				get { return m_itemBase; }
			}

			private bool m_isSubItem;
			private	bool m_isEmptySubItemList;
			private SurveyItemBase m_itemBase;
		}
	}
}
