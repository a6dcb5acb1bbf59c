/*
 * Represents a survey question made of a labelled group of radio buttons. Render adds one table
 * row to a WebForms table, with the label and every button in a single cell, and hands each
 * control a fresh ID from the shared counter. Delete, MoveUp and MoveDown change this item's place
 * in its parent collection, which holds the item's siblings. Each new instance takes a unique
 * group name from a static counter, so the buttons of different groups do not clear each other in
 * the browser.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenvaLio.SightMax.Chat.Visitor
{
	/// <summary>
	/// A survey item made up of a labelled group of radio buttons
	/// </summary>
	[DataContract( Namespace = "FenvaLio.SightMax.Chat.Visitor" )]
	[Serializable]
	public class SurveyItemRadioButtonGroup : SurveyItemBase, IExtensibleDataObject
	{
		private bool _isRequired;
		private string _toolTip;
		private SurveyItemRadioButtonCollection _radioButtons;
		/// <summary>
		/// Shared by every instance in the process, so group names never repeat; deserialized
		/// instances skip the constructor and keep the group name they were sent with.
		/// </summary>
		private static int _groupNameNumber = 0;
		private string _groupName;
		private SurveyItemCollection _parent;
		private SurveyItemType _type;

		public SurveyItemRadioButtonGroup( SurveyItemCollection parent, int dataBaseID, string label, bool isRequired, string toolTip )
			: base( dataBaseID, label )
		{
			_parent = parent;
			_isRequired = isRequired;
			_toolTip = toolTip;
			_radioButtons = new SurveyItemRadioButtonCollection();
			// The post-increment gives the first group "FenvaLio0", the second "FenvaLio1", and so
			// on.
			_groupName = "FenvaLio" + _groupNameNumber++;
		}


		/// <summary>
		/// controlID is passed by reference so that each control created here, and each later item
		/// rendered into the same table, gets the next value from one running counter.
		/// </summary>
		public override void Render( Table table, ref int controlID, bool setDefaultValue )
		{
			Label labelControl = new Label();
			labelControl.Style.Add( "font-family", "Arial, helvetica, 'sans serif'" );
			labelControl.Style.Add( "font-size", "9pt" );
			labelControl.Style.Add( "font-size", "9pt" );
			// The label text is inserted into the markup without encoding, with line breaks placed
			// around the bold label.
			labelControl.Text = "<br><b>" + Label + "</b><br>";
			labelControl.Attributes.Add( "title", ToolTip );
			labelControl.ID = GetControlID( ref controlID );
			TableCell lableCell = new TableCell();
			lableCell.Controls.Add( labelControl );

			// Loop through the radio buttons adding each one to the control collection
			// of a new cell
			foreach ( SurveyItemRadioButton radio in RadioButtons )
			{
				RadioButton radioControl = new RadioButton();
				radioControl.Style.Add( "font-family", "Arial, helvetica, 'sans serif'" );
				radioControl.Style.Add( "font-size", "9pt" );
				radioControl.Style.Add( "margin-left", "10px" );
				radioControl.GroupName = GroupName;
				radioControl.Text = radio.Label + "<br>";
				// When setDefaultValue is false the buttons render unchecked and each button's
				// stored IsChecked is not applied.
				if ( setDefaultValue )
				{
					radioControl.Checked = radio.IsChecked;
				}
				// Each button takes its own control ID from the counter, so a group with 3 buttons
				// consumes 4 IDs, counting the label.
				radioControl.ID = GetControlID( ref controlID );
				lableCell.Controls.Add( radioControl );
			}

			// Add all controls to one row
			TableRow tr = new TableRow();
			tr.Cells.Add( lableCell );

			// Add the row to the table
			table.Rows.Add( tr );
		}
		public override void Delete()
		{
			_parent.Remove( this );
		}

		/// <summary>
		/// After removal the collection is one shorter, so the old index is the last position plus
		/// one only if the item was last. With 3 items, moving index 1 inserts at 2 and lands last,
		/// while moving index 2 finds 2 &gt;= Count and appends, so it stays last.
		/// </summary>
		public override void MoveDown()
		{
			try
			{
				int ndx = _parent.IndexOf( this );
				_parent.Remove( this );
				if ( ndx >= _parent.Count )
				{
					_parent.Add( this );
				}
				else
				{
					_parent.Insert( ndx + 1, this );
				}
			}
			catch ( Exception e )
			{
				throw e;
			}
		}
		public override void MoveUp()
		{
			try
			{
				// For a first item, index 0 reinserts at 0 and nothing changes. For the last of 3
				// items, index 2 equals the new Count of 2, so it is inserted at 1, one place
				// higher, as the general branch would also do.
				int ndx = _parent.IndexOf( this );
				_parent.Remove( this );
				if ( ndx == 0 )
				{
					_parent.Insert( 0, this );
				}
				else if ( ndx >= _parent.Count )
				{
					_parent.Insert( _parent.Count - 1, this );
				}
				else
				{
					_parent.Insert( ndx - 1, this );
				}
			}
			catch ( Exception e )
			{
				throw e;
			}
		}
		/// <summary>
		/// The getter always reports RadioButtonGroup; the setter stores a value only so the
		/// serializer has somewhere to write, and it never changes what is read back.
		/// </summary>
		[DataMember( IsRequired = true )]
		public override SurveyItemType Type
		{
			get { return SurveyItemType.RadioButtonGroup; }
			set  { _type = value; }
		}
		[DataMember( IsRequired = true )]
		public bool IsRequired
		{
			get { return _isRequired; }
			set { _isRequired = value; }
		}
		/// <summary>
		/// Built empty by the constructor; buttons are added to the returned collection, since the
		/// setter is private.
		/// </summary>
		[DataMember( IsRequired = true )]
		public SurveyItemRadioButtonCollection RadioButtons
		{
			get { return _radioButtons; }
			private set { _radioButtons = value; }
		}
		[DataMember( IsRequired = true )]
		public string ToolTip
		{
			get { return _toolTip; }
			set { _toolTip = value; }
		}

		[DataMember( IsRequired = true )]
		public string GroupName
		{
			get { return _groupName; }
			private set { _groupName = value; }
		}

		[System.ComponentModel.Browsable( false )]
		[field: NonSerialized]
		public ExtensionDataObject ExtensionData { get; set; }
	}
}
