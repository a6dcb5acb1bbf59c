using System;
using System.Web.UI;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Web.UI.WebControls;
using System.Runtime.Serialization;



namespace FenvaLio.SightMax.Chat.Visitor
{
	
	[DataContract(Namespace = "FenvaLio.SightMax.Chat.Visitor")]
	[Serializable]
	public class SurveyItemIndividualCheckBox : SurveyItemBase, IExtensibleDataObject
	{
		private bool _isChecked;
		private string _toolTip;
		/// <summary>
		/// Not a data member, so it is null on a DataContractSerializer copy until Parent is set.
		/// Delete and the Move methods dereference it.
		/// </summary>
		private SurveyItemCollection _parent;
		private SurveyItemType _type;

		public SurveyItemIndividualCheckBox(SurveyItemCollection parent, int dataBaseID, string label, bool isChecked, string toolTip) : base(dataBaseID, label)
		{
			_parent = parent;
			_isChecked = isChecked;
			_toolTip = toolTip;
		}

		[DataMember(IsRequired = true)]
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

		[DataMember(IsRequired = true)]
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
		/// The getter always returns CheckBox, whatever is assigned here or read from the wire.
		/// </summary>
		[DataMember(IsRequired = true)]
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

		public SurveyItemCollection Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
			}
		}

		/// <summary>
		/// Same single spanned row as the grouped checkbox. IsChecked is applied only when
		/// setDefaultValue is true.
		/// </summary>
		public override void Render(Table table, ref int controlID, bool setDefaultValue)
		{
			CheckBox checkBox = new CheckBox();
			checkBox.Style.Add("font-family", "Arial, helvetica, 'sans serif'");
			checkBox.Style.Add("font-size", "9pt");
			checkBox.Text = Label;
			if (setDefaultValue)
				checkBox.Checked = IsChecked;
			checkBox.Attributes.Add("title", ToolTip);
			checkBox.ID = GetControlID(ref controlID);

			TableCell cellLabel = new TableCell();
			cellLabel.ColumnSpan = 2;
			#region Add Control

			cellLabel.Controls.Add(checkBox);
				#endregion
			TableRow row = new TableRow();
			row.Cells.Add(cellLabel);

			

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
				// This item must already be in the collection. The index is taken before removal,
				// so an item that was last finds index equal to the new Count and is appended.
				int index = _parent.IndexOf(this);
				//Removing the item from its current position
				_parent.Remove(this);
				// This handles the case if index+1 overshot the count of items in the collection.
				// When this is the case we simply add it to the end of of the collection.
				if (index >= _parent.Count)
				{
					_parent.Add(this);
				}
				else
				{
					_parent.Insert(index + 1, this);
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
				// Removing first shortens the list by one, so index - 1 and Count - 1 both name
				// the slot just above the old position. For example, with [A,B,C], moving B leaves
				// [A,C], and inserting at 0 gives [B,A,C].
				int index = _parent.IndexOf(this);
				//Removing the item from its current position
				_parent.Remove(this);
				// This handles the case if the item was the last one in the collection.
				// When this is the case we insert it before the new last item.
				if (index == 0)
				{
					_parent.Insert(0, this);
				}
				else if (index >= _parent.Count)
				{
					_parent.Insert(_parent.Count - 1, this);
				}
				else
				{
					_parent.Insert(index - 1, this);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}

        }

        [Browsable(false)]
        [field: NonSerialized]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }

	}
}
