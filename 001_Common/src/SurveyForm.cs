/*
 * Holds a chat survey form as an ordered list of item objects, and turns survey answers into HTML
 * or plain text for email. The server constructor reads a four-table DataSet. GetOrdinals first
 * names the tables by position and caches column ordinals, then BuildSurveyFromDataSet walks the
 * survey item rows and calls the Add methods, which group check boxes and radio buttons under
 * their survey item ID. The static methods work apart from any instance: LoadChatSurveyItems turns
 * answer rows into per-type, per-chat lists of HTML fragments, and FormatChatSurvey wraps those
 * lists with a heading and a rule. The instance methods that add to or walk the item list lock its
 * SyncRoot.
 */
namespace FenvaLio.SightMax
{
	using System;
	using System.Text;
	using System.Collections;
	using System.Data;
	using System.Diagnostics;

	/// <summary>
	/// This class holds the definition of survey forms
	/// </summary>
	[Serializable]
	public class SurveyForm
	{
		/// <summary>
		/// Names given to the four tables of the survey DataSet by position in GetOrdinals. The
		/// table properties look the tables up by these names, so they only resolve after that
		/// renaming.
		/// </summary>
		public const string SurveyItemsTableName = "SurveyItems";
		public const string RadioButtonTableName = "RadioButtons";
		public const string CheckBoxTableName = "CheckBoxes";
		public const string DropDownOrListBoxTableName="DropDownOrList";

		/// <summary>
		/// Tokens for building html representation of survey data
		/// </summary>
		private const string SURVEY_HEADER = "<DIV class=\"surveyheading\">{0}</DIV>\r\n\r\n"; 
		/// <summary>
		/// Heading-only template used for group and label items; {0} receives the item label.
		/// </summary>
		private const string SURVEY_LABEL = "<DIV class=\"surveyitemheading\">{0}</DIV>\r\n" ; 
		/// <summary>
		/// Heading plus response; {1} receives the answer text after FormatSurveyItemHtmlTR has
		/// HTML-encoded it.
		/// </summary>
		private const string SURVEY_LABEL_AND_DATA = "<DIV class=\"surveyitemheading\">{0}</DIV>\r\n" + "<DIV class=\"surveyresponse\">{1}</DIV>\r\n\r\n"; 
		/// <summary>
		/// Used for a stand-alone check box answer and matches SURVEY_CHK_BOX except for the
		/// surveyresponse2 class. In these input templates {1} is either checked or empty, and the
		/// disabled attribute shows the control read-only.
		/// </summary>
		private const string SURVEY_INDIVIDUAL_CHK_BOX = "<DIV class=\"surveyresponse2\"><input disabled type=\"checkbox\" {1}>{0}</DIV>\r\n\r\n"  ; 
		private const string SURVEY_RADIO_BTN = "<DIV class=\"surveyresponse\"><input disabled type=\"radio\" {1}>{0}</DIV>\r\n\r\n"  ; 
		private const string SURVEY_CHK_BOX = "<DIV class=\"surveyresponse\"><input disabled type=\"checkbox\" {1}>{0}</DIV>\r\n\r\n"  ; 

		/// <summary>
		/// Chooses EmailSubject and decides whether ChatName searches for a visitor name.
		/// </summary>
		private ChatSurveyType m_SurveyType;
		/// <summary>
		/// Ordered form items of the nested Survey* types; its SyncRoot is the lock that the Add
		/// methods and list readers take. It is null for a form built with the administration
		/// constructor that takes only a DataSet.
		/// </summary>
		private ArrayList m_arSurveyFormItems;
		private string m_QueueEmailAddress;
		/// <summary>
		/// Set only by the constructors that take a DataSet. GetOrdinals renames its tables in
		/// place, so the caller's DataSet object carries the new table names too.
		/// </summary>
		private DataSet m_dsSurveyItems=null;

		/// <summary>
		/// Column ordinals cached by GetOrdinals. Each stays -1 until then, and stays -1 for forms
		/// built without a DataSet. The _RB, _CB and _DDL groups index the radio button, check box
		/// and drop-down tables.
		/// </summary>
		private int m_nColSurveyID=-1;
		private int m_nColSurveyItemID=-1;
		private int m_nColFieldType=-1 ;
		private int m_nColFieldLabel=-1 ;
		private int m_nColRequired=-1;
		private int m_nColPrePopulate=-1;
		private int m_nColToolTip=-1;
		private int m_nColSequence=-1;
		private int m_nColLiveSurveyItem=-1;

		private int m_nColSurveyItemsID_RB=-1;
		private int m_nColLabel_RB=-1;
		private int m_nColSelected_RB=-1;
		private int m_nColSequence_RB=-1;
		private int m_nColItemID_RB=-1;

		private int m_nColSurveyItemsID_CB=-1;
		private int m_nColLabel_CB=-1;
		private int m_nColSelected_CB =-1;
		private int m_nColSequence_CB=-1;
		private int m_nColItemID_CB=-1;

		private int m_nColSurveyItemsID_DDL=-1;
		private int m_nColLabel_DDL=-1;
		private int m_nColSelected_DDL =-1;
		private int m_nColSequence_DDL=-1;
		private int m_nColItemID_DDL=-1;

		/// <summary>
		/// Overwritten by every row BuildSurveyFromDataSet reads, so it ends as the SurveyID of the
		/// last survey item row; it is zero when there are no rows or no DataSet.
		/// </summary>
		private int m_SurveyID= 0;

		/// <summary>
		/// The constructor for the class when building survey forms on the sightmax server
		/// </summary>
		public SurveyForm(ChatSurveyType SurveyType, string QueueEmailAddress, DataSet dsSurveyItems)
		{
			m_SurveyType = SurveyType ;
			m_arSurveyFormItems=new ArrayList();
			m_QueueEmailAddress=QueueEmailAddress;
			m_dsSurveyItems=dsSurveyItems;
			// The order matters: GetOrdinals must name the tables and fill the ordinals before
			// BuildSurveyFromDataSet reads rows through them.
			GetOrdinals();
			BuildSurveyFromDataSet();
		}

		/// <summary>
		/// The constructor for the class in the administration tool
		/// </summary>
		public SurveyForm(ChatSurveyType SurveyType, DataSet dsSurveyItems)
		{
			m_SurveyType=SurveyType;
			// No item list is created here, so this form serves only the DataSet, table and
			// ordinal members; the Add methods and list readers need a list.
			m_arSurveyFormItems=null;
			m_QueueEmailAddress=null;
			m_dsSurveyItems=dsSurveyItems;
			GetOrdinals();
		}

		/// <summary>
		/// The constructor for the class in the administration tool
		/// </summary>
		public SurveyForm(ChatSurveyType SurveyType, string QueueEmailAddress)
		{
			m_SurveyType = SurveyType ;
			m_arSurveyFormItems = new ArrayList();
			// Starts an empty form with no DataSet, so the table properties and ordinals are not
			// available; Clone uses this constructor to receive copied items.
			m_QueueEmailAddress = QueueEmailAddress;
		}

		/// <summary>
		/// Expects the inner table of one survey type from LoadChatSurveyItems, mapping chat ID to
		/// an ArrayList of HTML strings. Each chat's fragments are joined in list order and wrapped
		/// by FormatSurveyItemsIntoHtmlTable. Chats follow Hashtable enumeration order, not
		/// insertion order. Example: a PreChat entry holding A and B yields the Pre-Chat Survey
		/// heading DIV, then AB, then &lt;HR&gt;. An empty table returns an empty string.
		/// </summary>
		public static string FormatChatSurvey(Hashtable htSurveys, ChatSurveyType surveyType)
		{
			string surveyData="";
			string bulkData;

			foreach (DictionaryEntry surveyEntry in htSurveys)
			{
				bulkData="";
				ArrayList surveyItems = surveyEntry.Value as ArrayList;
				foreach (string data in surveyItems)
					bulkData += data;

				// For a survey type with no heading the wrapper returns null, and concatenating
				// null adds nothing.
				surveyData += FormatSurveyItemsIntoHtmlTable(surveyType,bulkData);
			}

			return surveyData;
		}

		// local utility method to gain column ordinals
		private void GetOrdinals()
		{
			// Tables are taken by position: survey items, radio buttons, check boxes, then
			// drop-down or list entries. Fewer than four tables throws. Renaming first lets the
			// name-based table properties work afterwards.
			m_dsSurveyItems.Tables[0].TableName=SurveyItemsTableName;
			m_dsSurveyItems.Tables[1].TableName=RadioButtonTableName;
			m_dsSurveyItems.Tables[2].TableName=CheckBoxTableName;
			m_dsSurveyItems.Tables[3].TableName=DropDownOrListBoxTableName;

			DataTable surveyItemsTable=m_dsSurveyItems.Tables[0];
			DataTable radioButtonTable=m_dsSurveyItems.Tables[1];
			DataTable checkBoxTable=m_dsSurveyItems.Tables[2];

			// Columns[name] returns null for a missing column, so any absent column in this method
			// throws NullReferenceException; every named column must exist in the query results.
			m_nColSurveyID = surveyItemsTable.Columns["SurveyID"].Ordinal;
			m_nColSurveyItemID =surveyItemsTable.Columns["SurveyItemID"].Ordinal;
			m_nColFieldType=surveyItemsTable.Columns["FieldType"].Ordinal;
			m_nColFieldLabel =surveyItemsTable.Columns["Label"].Ordinal;
			m_nColRequired=surveyItemsTable.Columns["Required"].Ordinal;
			m_nColPrePopulate =surveyItemsTable.Columns["PrePopulate"].Ordinal;
			m_nColToolTip=surveyItemsTable.Columns["ToolTip"].Ordinal;
			m_nColSequence=surveyItemsTable.Columns["Sequence"].Ordinal;
			m_nColLiveSurveyItem=surveyItemsTable.Columns["LiveSurvey"].Ordinal;

			m_nColSurveyItemsID_RB=radioButtonTable.Columns["SurveyItemsID"].Ordinal;
			m_nColLabel_RB=radioButtonTable.Columns["Label"].Ordinal;
			m_nColSelected_RB =radioButtonTable.Columns["Selected"].Ordinal;
			m_nColSequence_RB=radioButtonTable.Columns["Sequence"].Ordinal;
			m_nColItemID_RB=radioButtonTable.Columns["RadioButtonID"].Ordinal;

			m_nColSurveyItemsID_CB=checkBoxTable.Columns["SurveyItemsID"].Ordinal;
			m_nColLabel_CB=checkBoxTable.Columns["Label"].Ordinal;
			m_nColSelected_CB =checkBoxTable.Columns["Selected"].Ordinal;
			m_nColSequence_CB=checkBoxTable.Columns["Sequence"].Ordinal;
			m_nColItemID_CB=checkBoxTable.Columns["CheckBoxID"].Ordinal;

			DataTable ddlBoxTable=m_dsSurveyItems.Tables[3];
	
			m_nColSurveyItemsID_DDL=ddlBoxTable.Columns["SurveyItemsID"].Ordinal;
			m_nColLabel_DDL=ddlBoxTable.Columns["Label"].Ordinal;
			m_nColSelected_DDL =ddlBoxTable.Columns["Selected"].Ordinal;
			m_nColSequence_DDL=ddlBoxTable.Columns["Sequence"].Ordinal;
			m_nColItemID_DDL=ddlBoxTable.Columns["DropDownOrListID"].Ordinal;
		}
	
		/// <summary>
		/// Method builds the form from records in the SurveyItems table
		/// </summary>
		private void BuildSurveyFromDataSet()
		{
			// These read the tables by the names GetOrdinals assigned.
			DataTable surveyItems = SurveyItemsTable;
			DataTable radioButtonTable = RadioButtonTable ;
			DataTable checkBoxTable = CheckBoxTable;
			DataTable ddlBoxTable=DropDownOrListBoxTable;
	
			int surveyItemCount=0;
			// Items are added in the table's row order, so the query's ordering decides the order
			// of the form.
			foreach (DataRow row in surveyItems.Rows)
			{
				object obSurveyID = row[m_nColSurveyID];
				// The casts below unbox, so each of these columns must hold a non-null value of
				// exactly that type; a DBNull in any of them throws InvalidCastException.
				m_SurveyID = (int)row[m_nColSurveyID];
				Trace.WriteLine(string.Format("BuildSurveyFromDataSet - Setting new surveyID to {0}",row[m_nColSurveyID] ));
				int nID = (int) row[m_nColSurveyItemID];
				string fieldLabel= (string) row[m_nColFieldLabel];
				bool required = (bool) row[m_nColRequired];
				int sequence = (int) row[m_nColSequence];
				ChatSurveyFieldType fieldType=(ChatSurveyFieldType)row[m_nColFieldType];

				// PrePopulate and ToolTip are the only columns here allowed to be DBNull, which
				// becomes an empty string.
				string sPrepopulate= (DBNull.Value==row[m_nColPrePopulate]? "" :(string) row[m_nColPrePopulate]);
				string toolTip = (DBNull.Value==row[m_nColToolTip]? "" :(string) row[m_nColToolTip]);

				Trace.WriteLine("   adding an item of type: " + fieldType.ToString());
				switch(fieldType)
				{
					case ChatSurveyFieldType.TextBox:
						this.AddTextBox(fieldLabel, sPrepopulate, required,toolTip,nID);
						break;

					// Scans every check box row for ones whose SurveyItemsID equals this item's
					// ID. The first match creates the group with this item's label, required flag
					// and tooltip, and later matches append to it. With no matching rows, no group
					// is added.
					case ChatSurveyFieldType.CheckBoxGroup:
						foreach(DataRow checkBoxRow in checkBoxTable.Rows)
						{
							if (nID==(int)checkBoxRow[this.m_nColSurveyItemsID_CB] )
								this.AddCheckBoxToGroup(nID, fieldLabel,
									(string) checkBoxRow[this.m_nColLabel_CB],
									(bool)checkBoxRow[this.m_nColSelected_CB],
									required,toolTip,(int)checkBoxRow[m_nColItemID_CB]);
						}
						break;
					
					// Same scan over the radio button table; a group with no button rows never
					// appears in the form.
					case ChatSurveyFieldType.RadioButtonGroup:
						foreach(DataRow radioButtonRow in radioButtonTable.Rows)
						{
							if (nID==(int)radioButtonRow[this.m_nColSurveyItemsID_RB])
								this.AddRadioButton(nID, fieldLabel,
									(string) radioButtonRow[this.m_nColLabel_RB],
									(bool) radioButtonRow[this.m_nColSelected_RB],
									required,toolTip, (int) radioButtonRow[m_nColItemID_RB]);
						}
						break;
					
					case ChatSurveyFieldType.CheckBox:
					{
						int n = (int) row[m_nColSurveyItemID];
						// A single check box starts checked when PrePopulate has any text. For
						// example, a value of 1 checks it, while DBNull or an empty string leaves
						// it unchecked.
						AddCheckBoxSingle(fieldLabel,(sPrepopulate.Length>0),required,toolTip,n);
					}
						break;
					
					case ChatSurveyFieldType.TextArea:
					{
						int n = (int) row[m_nColSurveyItemID];
						AddTextArea(fieldLabel,sPrepopulate,required,toolTip,n);
					}
						break;
					
					case ChatSurveyFieldType.Label:
					{
						int n = (int) row[m_nColSurveyItemID];
						AddTextLabel(fieldLabel,n);
					}
						break;
					
					case ChatSurveyFieldType.DropDownList:	break;
					case ChatSurveyFieldType.SingleSelectListBox:break;
					case ChatSurveyFieldType.MultiSelectListBox:	break;
				
					case ChatSurveyFieldType.VisitorName:
					{
						int n = (int) row[m_nColSurveyItemID];
						AddVisitorName(fieldLabel,sPrepopulate,required,toolTip,n);
					}
						break;
					
					case ChatSurveyFieldType.VisitorEmailAddress:
					{
						int n = (int) row[m_nColSurveyItemID];
						AddVisitorEmailAddress(fieldLabel,sPrepopulate,required,toolTip,n);
					}
						break;
				}
			}
		}
	


		/// <summary>
		/// Turns one answer row into an HTML fragment, choosing the template by field type.
		/// Text-like items need a non-empty item label and show the answer HTML-encoded, with null
		/// data shown as empty. Group and label items show only the label. Any other type,
		/// including NullItem, returns an empty string.
		/// </summary>
		public static string FormatSurveyItemHtmlTR(ChatSurveyFieldType FieldType,
			string sItemLabel,
			string sCheckBoxLabel,
			string sRadioButtonLabel,
			string sData)
		{
			string sItemHtml="";

			switch (FieldType)
			{
				case ChatSurveyFieldType.TextBox:
				case ChatSurveyFieldType.TextArea:
				case ChatSurveyFieldType.VisitorName:
				case ChatSurveyFieldType.VisitorEmailAddress:
					if (sItemLabel!=null && sItemLabel.Length >0) 
						sItemHtml = string.Format(SURVEY_LABEL_AND_DATA,sItemLabel,(sData==null ?"":System.Net.WebUtility.HtmlEncode(sData)));
					break;
			
				case ChatSurveyFieldType.CheckBoxGroup:
				case ChatSurveyFieldType.RadioButtonGroup:
				case ChatSurveyFieldType.Label:
					if (sItemLabel!=null && sItemLabel.Length >0)
						sItemHtml = string.Format(SURVEY_LABEL,sItemLabel);
					break;

				case ChatSurveyFieldType.CheckBox:
				case ChatSurveyFieldType.RadioButton:
					// A check box row with an item label but no check box label is a stand-alone
					// check box. Otherwise a radio button label wins over a check box label, and
					// with neither the result stays empty. The control is shown checked only when
					// the data is exactly selected, so Selected or null leaves it unchecked.
					if (FieldType == ChatSurveyFieldType.CheckBox && sItemLabel != null && sCheckBoxLabel == null) 
						sItemHtml = string.Format(SURVEY_INDIVIDUAL_CHK_BOX, 
							sItemLabel, 
							(sData!=null && sData =="selected" ? "checked": "")
							);
					else if (sRadioButtonLabel != null)
						sItemHtml = string.Format( SURVEY_RADIO_BTN,
							sRadioButtonLabel, 
							(sData!=null && sData =="selected" ? "checked": "")
							);
					else if (sCheckBoxLabel!=null)
						sItemHtml = string.Format(SURVEY_CHK_BOX,sCheckBoxLabel,
							(sData!=null && sData =="selected" ? "checked": ""));
					break;
			}

			return sItemHtml;
		}


		/// <summary>
		/// Builds the lookup used to add survey HTML to chat emails. The result maps each of the
		/// three survey types to a Hashtable of chat ID to an ArrayList of fragments in row order.
		/// For a table with no columns the result is empty rather than holding three empty tables,
		/// so callers must handle missing keys.
		/// </summary>
		public static Hashtable LoadChatSurveyItems(DataTable dtSurveys)
		{
			Hashtable htFormatted = new Hashtable();
		
			if (dtSurveys.Columns.Count > 0)
			{
				//
				// Extract datatable column ordinals
				//
				int iChatID=dtSurveys.Columns["ChatID"].Ordinal ;
				int iSurveyType=dtSurveys.Columns["SurveyType"].Ordinal ;
				int iFieldType=dtSurveys.Columns["FieldType"].Ordinal ;
				int iLabel=dtSurveys.Columns["SurveyItemLabel"].Ordinal ;
				int iCheckBoxLabel=dtSurveys.Columns["CheckBoxLabel"].Ordinal ;
				int iRadioButtonLabel=dtSurveys.Columns["RadioButtonLabel"].Ordinal ;
				int iData=dtSurveys.Columns["Data"].Ordinal ;

				//
				// Our bulk chat storage and new based on a hashtable of arrays, one entry for each chat & type of chat,
				// an array for the data representing survery html elements
				//
				Hashtable htPreChatSurveys = new Hashtable();
				Hashtable htOfflineSurveys = new Hashtable();
				Hashtable htPostChatSurveys = new Hashtable();
			
				//
				// Iterate survey items retrieved for a conversation format them into survey html text,
				// and biuld our trasnient hashtable structures
				//
				foreach (DataRow row in dtSurveys.Rows)
				{
					int nChatID =	(int) row[iChatID];
					// SurveyType is unboxed as int before the enum conversion, so the column must
					// hold an int.
					ChatSurveyType surveyType = (ChatSurveyType) (int)row[iSurveyType];
					Object oItemType = row[iFieldType];
				
					// A null or DBNull field type becomes NullItem, which FormatSurveyItemHtmlTR
					// renders as an empty string.
					ChatSurveyFieldType itemType=(null==oItemType || DBNull.Value==oItemType)? ChatSurveyFieldType.NullItem : (ChatSurveyFieldType)  oItemType;
					// The as string cast turns DBNull into null, which the formatter treats as an
					// absent label or answer.
					string sItemLabel = row[iLabel] as string;
					string sCheckBoxLabel = row[iCheckBoxLabel] as string;
					string sRadioButtonLabel = row[iRadioButtonLabel] as string;
					string sData = row[iData] as string;

					string sFormatted = FormatSurveyItemHtmlTR(itemType,
						sItemLabel,sCheckBoxLabel,sRadioButtonLabel,sData);

					ArrayList arFormatted = null;

					// A chat's list is created on its first row of that type even if that row
					// formats to nothing, so a chat can map to an empty list.
					switch (surveyType)
					{
						case ChatSurveyType.PreChat:
							arFormatted = htPreChatSurveys[nChatID] as ArrayList;
							if (arFormatted == null)
							{
								arFormatted = new ArrayList();
								htPreChatSurveys.Add (nChatID,arFormatted);
							}
							break;

						case ChatSurveyType.Offline:
							arFormatted = htOfflineSurveys[nChatID] as ArrayList;
							if (arFormatted == null)
							{
								arFormatted = new ArrayList();
								htOfflineSurveys.Add (nChatID,arFormatted);
							}
							break;

						case ChatSurveyType.PostChat:
							arFormatted = htPostChatSurveys[nChatID] as ArrayList;
							if (arFormatted == null)
							{
								arFormatted = new ArrayList();
								htPostChatSurveys.Add (nChatID,arFormatted);
							}
							break;
					}

					// Empty fragments are dropped, keeping only rows that produced HTML.
					if (null != sFormatted && 0 < sFormatted.Length)
						arFormatted.Add(sFormatted);
				}

				// Insert built arrays into our permanent Hashtable (of chat bulk storage),
				// these data be used to insert survye html for eventually processed emails
				htFormatted.Add(ChatSurveyType.PreChat,htPreChatSurveys);
				htFormatted.Add(ChatSurveyType.Offline,htOfflineSurveys);
				htFormatted.Add(ChatSurveyType.PostChat,htPostChatSurveys);
			}
			return htFormatted;
		}

		/// <summary>
		/// Puts a heading naming the survey type in front of the rows and appends &lt;HR&gt; plus
		/// CRLF. An unrecognised type returns null and drops the rows. sTableRows is inserted as
		/// given.
		/// </summary>
		public static string FormatSurveyItemsIntoHtmlTable(ChatSurveyType SurveyType, string sTableRows)
		{
			string sRetVal=null;

			if (ChatSurveyType.PreChat == SurveyType)
				sRetVal= string.Format(SURVEY_HEADER,"Pre-Chat Survey");
			else if (ChatSurveyType.Offline == SurveyType)
				sRetVal= string.Format(SURVEY_HEADER,"Offline Survey");
			else if (ChatSurveyType.PostChat == SurveyType)
				sRetVal= string.Format(SURVEY_HEADER,"Post-Chat Survey");

			if (sRetVal != null)
				sRetVal = string.Format("{0}{1}<HR>\r\n",sRetVal,sTableRows);

			return sRetVal;
		}

		/// <summary>
		/// Renders the form's current values as plain text in list order. Single values come out as
		/// label, tab, value; groups come out as their label, then one line per member. Each entry
		/// is followed by a blank line. Example: a text box labelled Age holding 42 gives Age, a
		/// tab, 42, then two CRLF pairs. Items of a type not listed here are left out, and the list
		/// lock is held for the whole build.
		/// </summary>
		public string ConvertItemsToEmail()
		{
			StringBuilder sbRetVal=new StringBuilder();

			lock (m_arSurveyFormItems.SyncRoot)
			{
				foreach (object survey in m_arSurveyFormItems)
				{
					if(survey is SurveyLabel)
					{
						SurveyLabel sl = survey as SurveyLabel ;
						sbRetVal.Append(string.Format("{0}\r\n\r\n", sl.Value));
					}
					else if (survey is SurveyTextBox)
					{
						SurveyTextBox stb=survey as SurveyTextBox ;
						sbRetVal.Append(string.Format("{0}\t{1}\r\n\r\n", stb.Label, stb.Value ));
					}
					else if (survey is SurveyTextArea)
					{
						SurveyTextArea sta=survey as SurveyTextArea ;
						sbRetVal.Append(string.Format("{0}\t{1}\r\n\r\n", sta.Label, sta.Value ));
					}
					else if (survey is SurveyCheckBox)
					{
						SurveyCheckBox scb=survey as SurveyCheckBox;
						sbRetVal.Append(string.Format("{0}\t{1}\r\n\r\n",scb.Label, (scb.Checked)? "Checked": "Unchecked"));
					}
					else if (survey is SurveyRadioButtonGroup)
					{
						SurveyRadioButtonGroup srbg = survey as SurveyRadioButtonGroup;
						sbRetVal.Append(string.Format("{0}\r\n\r\n",srbg.GroupLabel));
						foreach(SurveyRadioButtonGroup.SurveyRadioButton srb in srbg.Buttons)
							sbRetVal.Append(string.Format("{0}\t{1}\r\n\r\n", srb.Label,
								(srb.Checked)? "Selected": "Unselected"));
					}
					else if (survey is SurveyCheckBoxGroup)
					{
						SurveyCheckBoxGroup scbg=(SurveyCheckBoxGroup)survey;
						sbRetVal.Append(string.Format("{0}\r\n\r\n",scbg.GroupLabel));
						foreach(SurveyCheckBox scb in scbg.CheckBoxes)
							sbRetVal.Append(string.Format("{0}\t{1}\r\n\r\n",scb.Label,
								(scb.Checked)?"Checked":"Unchecked"));

					}
					else if (survey is SurveyVisitorName)
					{
						SurveyVisitorName svn = survey as SurveyVisitorName;
						sbRetVal.Append(string.Format("{0}\t{1}\r\n\r\n", svn.Label, svn.Value ));
					}
					else if (survey is SurveyVisitorEmailAddress)
					{
						SurveyVisitorEmailAddress sve = survey as SurveyVisitorEmailAddress;
						sbRetVal.Append(string.Format("{0}\t{1}\r\n\r\n", sve.Label, sve.Value ));
					}
				}
			}
			return sbRetVal.ToString() ;
		}

		/// <summary>
		/// Copies each known item through its copy constructor, so edits to the clone's values do
		/// not reach this form, and group copies also copy their members. The clone is built by the
		/// constructor without a DataSet, so its DataSet and ordinals are not carried over and its
		/// SurveyID reads 0.
		/// </summary>
		public SurveyForm Clone()
		{
			SurveyForm sfClone = new SurveyForm(m_SurveyType, m_QueueEmailAddress  );
			lock (m_arSurveyFormItems.SyncRoot)
			{
				foreach(object survey in m_arSurveyFormItems)
				{
					if(survey is SurveyLabel)
						sfClone.AddTextLabel(new SurveyLabel((SurveyLabel)survey));
					else if (survey is SurveyTextBox)
						sfClone.AddTextBox(new SurveyTextBox((SurveyTextBox)survey));
					else if (survey is SurveyTextArea)
						sfClone.AddTextArea(new SurveyTextArea((SurveyTextArea)survey));
					else if (survey is SurveyCheckBox)
						sfClone.AddCheckBox(new SurveyCheckBox((SurveyCheckBox)survey));
					else if (survey is SurveyRadioButtonGroup)
						sfClone.AddRadioButtonGroup(new SurveyRadioButtonGroup((SurveyRadioButtonGroup)survey));
					else if (survey is SurveyCheckBoxGroup)
						sfClone.AddCheckBoxGroup(new SurveyCheckBoxGroup((SurveyCheckBoxGroup)survey));
					else if (survey is SurveyVisitorName)
						sfClone.AddVisitorName(new SurveyVisitorName((SurveyVisitorName)survey));
					else if (survey is SurveyVisitorEmailAddress)
						sfClone.AddVisitorEmailAddress(new SurveyVisitorEmailAddress((SurveyVisitorEmailAddress)survey));
				}
			}
			return sfClone;
		}

		/// <summary>
		/// These overloads append the given object itself, not a copy, under the list lock, so the
		/// caller's later changes to it show in the form.
		/// </summary>
		public void AddTextLabel(SurveyLabel sl)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(sl);
			}
		}

		public void AddTextBox(SurveyTextBox stb)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(stb);
			}
		}

		public void AddTextArea(SurveyTextArea sta)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(sta);
			}
		}

		public void AddVisitorName(SurveyVisitorName name)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(name);
			}
		}

		public void AddVisitorEmailAddress(SurveyVisitorEmailAddress addr)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(addr);
			}
		}

		public void AddCheckBox(SurveyCheckBox scb)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(scb);
			}
		}

		public void AddRadioButtonGroup(SurveyRadioButtonGroup srbg)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(srbg);
			}
		}

		public void AddCheckBoxGroup(SurveyCheckBoxGroup scbg)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(scbg);
			}
		}

		/// <summary>
		/// These overloads build the item from raw values before appending; BuildSurveyFromDataSet
		/// uses them for item types that take one row.
		/// </summary>
		public void AddTextBox(string sLabel, string sValue, bool bRequired, string sToolTip, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				SurveyTextBox stb = new SurveyTextBox(sLabel, sValue, bRequired, sToolTip, nDatabaseID);
				m_arSurveyFormItems.Add(stb);
			}
		}

		public void AddTextArea(string sLabel, string sValue, bool bRequired, string sToolTip, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				SurveyTextArea sta = new SurveyTextArea(sLabel, sValue, bRequired, sToolTip, nDatabaseID);
				m_arSurveyFormItems.Add(sta);
			}
		}

		public void AddVisitorName(string sLabel, string sValue, bool bRequired, string sToolTip, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				SurveyVisitorName svn = new SurveyVisitorName(sLabel, sValue, bRequired, sToolTip, nDatabaseID);
				m_arSurveyFormItems.Add(svn);
			}
		}

		public void AddVisitorEmailAddress(string sLabel, string sValue, bool bRequired, string sToolTip, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				SurveyVisitorEmailAddress sve = new SurveyVisitorEmailAddress(sLabel, sValue, bRequired, sToolTip, nDatabaseID);
				m_arSurveyFormItems.Add(sve);
			}
		}

		public void AddTextLabel(string sLabel, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				m_arSurveyFormItems.Add(new SurveyLabel(sLabel, nDatabaseID));
			}
		}

		public void AddCheckBoxSingle(string sLabel, bool bChecked, bool bRequired, string sToolTip, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				SurveyCheckBox scb = new SurveyCheckBox(sLabel, bChecked, bRequired, sToolTip, nDatabaseID);
				m_arSurveyFormItems.Add(scb);
			}
		}

		/// <summary>
		/// Finds the group whose ID equals groupID by a linear scan and adds a copy of the new box.
		/// If none exists, it creates one with groupLabel, bRequired and toolTip and appends it to
		/// the form. Those group-level values therefore come from the first box added, and later
		/// calls' groupLabel is ignored. Example: three rows for item 7 yield one group 7 holding
		/// three boxes, placed where the first one arrived.
		/// </summary>
		public void AddCheckBoxToGroup(int groupID, string groupLabel, string checkBoxLabel, bool bChecked, bool bRequired, string toolTip, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				bool found = false;
				foreach (object survey in m_arSurveyFormItems)
				{
					if (survey is SurveyCheckBoxGroup)
					{
						SurveyCheckBoxGroup scbg = (SurveyCheckBoxGroup)survey;
						if (scbg.ID == groupID)
						{
							scbg.AddCheckBox(new SurveyCheckBox(checkBoxLabel, bChecked, bRequired, toolTip, nDatabaseID));
							found = true;
							break;
						}
					}
				}

				if (!found)
				{
					SurveyCheckBoxGroup newGroup = new SurveyCheckBoxGroup(groupID, groupLabel, bRequired, toolTip);
					newGroup.AddCheckBox(new SurveyCheckBox(checkBoxLabel, bChecked, bRequired, toolTip, nDatabaseID));
					m_arSurveyFormItems.Add(newGroup);
				}
			}
		}

		/// <summary>
		/// Same find-or-create as AddCheckBoxToGroup for radio buttons, matching on exact type and
		/// group ID. Buttons keep call order within their group, and group-level values come from
		/// the first call.
		/// </summary>
		public void AddRadioButton(int nGroupID, string sGroup, string sBtnLabel, bool bChecked, bool bRequired, string sToolTip, int nDatabaseID)
		{
			lock (m_arSurveyFormItems.SyncRoot)
			{
				bool found = false;
				foreach (object survey in m_arSurveyFormItems)
				{
					if (survey.GetType() == typeof(SurveyRadioButtonGroup))
					{
						SurveyRadioButtonGroup srbg = (SurveyRadioButtonGroup)survey;
						if (srbg.ID == nGroupID)
						{
							srbg.AddButton(sBtnLabel, bChecked, nDatabaseID);
							found = true;
							break;
						}
					}
				}

				if (!found)
				{
					SurveyRadioButtonGroup newGroup = new SurveyRadioButtonGroup(nGroupID, sGroup, bRequired, sToolTip);
					newGroup.AddButton(sBtnLabel, bChecked, nDatabaseID);
					m_arSurveyFormItems.Add(newGroup);
				}
			}
		}

		/// <summary>
		/// Table lookups by the names GetOrdinals set; they are valid only after that renaming,
		/// since DataTableCollection returns null for an unknown name.
		/// </summary>
		public DataTable SurveyItemsTable
		{
			get { return m_dsSurveyItems.Tables[SurveyItemsTableName]; }
		}

		public DataTable RadioButtonTable
		{
			get { return m_dsSurveyItems.Tables[RadioButtonTableName]; }
		}

		public DataTable CheckBoxTable
		{
			get { return m_dsSurveyItems.Tables[CheckBoxTableName]; }
		}

		public DataTable DropDownOrListBoxTable
		{
			get { return m_dsSurveyItems.Tables[DropDownOrListBoxTableName]; }
		}

		public DataSet SurveyItemsDataSet
		{
			get { return m_dsSurveyItems; }
		}

		/// <summary>
		/// Ordinals cached by GetOrdinals, or -1 if it never ran; callers can index DataRow values
		/// with them against the same DataSet.
		/// </summary>
		public int ColSurveyID
		{
			get { return m_nColSurveyID; }
		}

		public int ColSurveyItemID
		{
			get { return m_nColSurveyItemID; }
		}

		public int ColFieldType
		{
			get { return m_nColFieldType; }
		}

		public int ColFieldLabel
		{
			get { return m_nColFieldLabel; }
		}

		public int ColRequired
		{
			get { return m_nColRequired; }
		}

		public int ColPrePopulate
		{
			get { return m_nColPrePopulate; }
		}

		public int ColToolTip
		{
			get { return m_nColToolTip; }
		}

		public int ColSequence
		{
			get { return m_nColSequence; }
		}

		public int ColLiveSurveyItem
		{
			get { return m_nColLiveSurveyItem; }
		}

		public int ColSurveyItemsID_RB
		{
			get { return m_nColSurveyItemsID_RB; }
		}

		public int ColLabel_RB
		{
			get { return m_nColLabel_RB; }
		}

		public int ColSelected_RB
		{
			get { return m_nColSelected_RB; }
		}

		public int ColSequence_RB
		{
			get { return m_nColSequence_RB; }
		}

		public int ColItemID_RB
		{
			get { return m_nColItemID_RB; }
		}

		public int ColSurveyItemsID_CB
		{
			get { return m_nColSurveyItemsID_CB; }
		}

		public int ColLabel_CB
		{
			get { return m_nColLabel_CB; }
		}

		public int ColSelected_CB
		{
			get { return m_nColSelected_CB; }
		}

		public int ColSequence_CB
		{
			get { return m_nColSequence_CB; }
		}

		public int ColItemID_CB
		{
			get { return m_nColItemID_CB; }
		}

		public int ColSurveyItemsID_DDL
		{
			get { return m_nColSurveyItemsID_DDL; }
		}

		public int ColLabel_DDL
		{
			get { return m_nColLabel_DDL; }
		}

		public int ColSelected_DDL
		{
			get { return m_nColSelected_DDL; }
		}

		public int ColSequence_DDL
		{
			get { return m_nColSequence_DDL; }
		}

		public int ColItemID_DDL
		{
			get { return m_nColItemID_DDL; }
		}

		/// <summary>
		/// Changing the type later changes EmailSubject and ChatName, but not the items already
		/// built.
		/// </summary>
		public ChatSurveyType SurveyType
		{
			get { return m_SurveyType; }
			set { m_SurveyType = value; }
		}

		/// <summary>
		/// Only a PreChat form yields a name. It is the Value of its visitor name item, and with
		/// several such items the last one wins, since the loop does not stop at a match. Any other
		/// type, or a form with no such item, gives an empty string. The result is also written to
		/// the trace.
		/// </summary>
		public string ChatName
		{
			get
			{
				string chatName = "";
				if (ChatSurveyType.PreChat == m_SurveyType)
				{
					lock (m_arSurveyFormItems.SyncRoot)
					{
						foreach (object survey in m_arSurveyFormItems)
						{
							if (survey is SurveyVisitorName)
							{
								SurveyVisitorName svn = (SurveyVisitorName)survey;
								chatName = svn.Value;
							}
						}
					}
				}

				if (chatName.Length == 0)
					Trace.WriteLine("Chat name was not set");
				else
					Trace.WriteLine("Chat name is: " + chatName);

				return chatName;
			}
		}

		/// <summary>
		/// Returns the live list, not a copy. Code walking it while others add should lock its
		/// SyncRoot, as the methods here do.
		/// </summary>
		public ArrayList SurveyFormItems
		{
			get { return m_arSurveyFormItems; }
		}

		/// <summary>
		/// Value of the first visitor email item in the form, or empty when none exists; unlike
		/// ChatName it does not depend on the survey type.
		/// </summary>
		public string VisitorEmailAddress
		{
			get
			{
				string emailAddress = "";
				lock (m_arSurveyFormItems.SyncRoot)
				{
					foreach (object survey in m_arSurveyFormItems)
					{
						if (survey is SurveyVisitorEmailAddress)
						{
							emailAddress = ((SurveyVisitorEmailAddress)survey).Value;
							break;
						}
					}
				}
				return emailAddress;
			}
		}

		/// <summary>
		/// Fixed subject per survey type, with a fallback for any other value.
		/// </summary>
		public string EmailSubject
		{
			get
			{
				string subject;
				switch (m_SurveyType)
				{
					case ChatSurveyType.Offline:
						subject = "FenvaLio Offline survey response";
						break;
					case ChatSurveyType.PostChat:
						subject = "FenvaLio PostChat survey response";
						break;
					case ChatSurveyType.PreChat:
						subject = "FenvaLio PreChat survey response";
						break;
					default:
						subject = "FenvaLio unknown survey response";
						break;
				}
				return subject;
			}
		}

		/// <summary>
		/// Null for forms built by the constructor that takes only a DataSet.
		/// </summary>
		public string QueueEmailAddress
		{
			get { return m_QueueEmailAddress; }
		}

		/// <summary>
		/// The setter lets callers override the ID that BuildSurveyFromDataSet derived.
		/// </summary>
		public int SurveyID
		{
			get { return m_SurveyID; }
			set { m_SurveyID = value; }
		}

		#region Reusable survey item classes
		[Serializable]
		public class DropDownList
		{}
		[Serializable]
		public class SingleSelectListBox
		{}
		[Serializable]
		public class MultiSelectListBox
		{}
	
		[Serializable]
		public class SurveyLabel
		{
			/// <summary>
			/// TypeEnumValue is fixed per nested class and tags each item with its field type; as
			/// in the other item classes, the second constructor copies every field.
			/// </summary>
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.Label ;
			public readonly int DatabaseID ;
			public string Value;
	
			public SurveyLabel(string sValue, int nDatabaseID)
			{
				Value=sValue;
				DatabaseID = nDatabaseID ;
			}

			public SurveyLabel(SurveyLabel sl):this(sl.Value,sl.DatabaseID )
			{}
		}

		[Serializable]
		public class SurveyCheckBox
		{
			/// <summary>
			/// Only Checked is writable after construction, so a box can be ticked without changing
			/// its label or flags.
			/// </summary>
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.CheckBox ;
			public bool Checked;
			public readonly string Label;
			public readonly bool Required;
			public readonly string ToolTip;
			public readonly int DatabaseID;

			public SurveyCheckBox(string sLabel, bool bChecked, bool bRequired,
				string sToolTip, int nDatabaseID)
			{
				Label=sLabel;
				Checked=bChecked;
				Required=bRequired;
				ToolTip=sToolTip;
				DatabaseID=nDatabaseID;
			}
			public SurveyCheckBox(SurveyCheckBox scb):this(scb.Label,scb.Checked,scb.Required,scb.ToolTip,scb.DatabaseID )
			{}
		}

		[Serializable]
		public class SurveyCheckBoxGroup
		{
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.CheckBoxGroup ;
			/// <summary>
			/// ID is the survey item ID that AddCheckBoxToGroup matches against; the check boxes in
			/// the group are stored as copies.
			/// </summary>
			public int ID;
			public readonly string GroupLabel;
			public readonly string ToolTip;
			public bool Required;
			ArrayList _checkBoxes;

			public SurveyCheckBoxGroup(int id, string sLabel, bool required, string sToolTip)
			{
				ID=id;
				GroupLabel=sLabel;
				Required=required;
				ToolTip=sToolTip;
				_checkBoxes=new ArrayList();
			}
			/// <summary>
			/// Copies each member box too, so the two groups share no SurveyCheckBox objects.
			/// </summary>
			public SurveyCheckBoxGroup(SurveyCheckBoxGroup scbg)
			{
				ID=scbg.ID ;
				GroupLabel = scbg.GroupLabel ;
				Required=scbg.Required ;
				ToolTip=scbg.ToolTip;
				_checkBoxes=new ArrayList();

				foreach(SurveyCheckBox scb in scbg.CheckBoxes)
					_checkBoxes.Add (new SurveyCheckBox(scb.Label,scb.Checked ,scb.Required,scb.ToolTip ,scb.DatabaseID ));
			}

			/// <summary>
			/// Stores a new SurveyCheckBox with the same values, not the argument, so changing the
			/// argument afterwards leaves the group unchanged.
			/// </summary>
			public void AddCheckBox(SurveyCheckBox checkBox)
			{
				lock (_checkBoxes.SyncRoot)
				{
					_checkBoxes.Add(
						new SurveyCheckBox(checkBox.Label, 
							checkBox.Checked,
							checkBox.Required,
							checkBox.ToolTip ,
							checkBox.DatabaseID));
				}
			}

			/// <summary>
			/// Live list; its SyncRoot is the lock AddCheckBox takes.
			/// </summary>
			public ArrayList CheckBoxes
			{
				get { return _checkBoxes ;}
			}
		}

		[Serializable]
		public class SurveyTextBox
		{
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.TextBox ;
			public readonly string Label;
			/// <summary>
			/// Value is the only writable field besides nothing else here, holding the
			/// pre-populated or entered answer.
			/// </summary>
			public string Value;
			public readonly bool Required;
			public readonly string ToolTip;
			public readonly int DatabaseID;

			public SurveyTextBox(string sLabel, string sValue, bool bRequired, 
				string sToolTip, int nDatabaseID)
			{
				Label=sLabel; 
				Value=sValue;
				Required=bRequired;
				ToolTip=sToolTip;
				DatabaseID=nDatabaseID;
			}
			public SurveyTextBox(SurveyTextBox stb):this(stb.Label,stb.Value,stb.Required,stb.ToolTip,stb.DatabaseID )
			{}
		}
	
		[Serializable]
		public class SurveyVisitorName
		{
			/// <summary>
			/// Same shape as SurveyTextBox; ChatName reads Value from this type to name a PreChat
			/// visitor.
			/// </summary>
			public readonly string Label;
			public string Value;
			public readonly bool Required;
			public readonly string ToolTip;
			public readonly int DatabaseID;
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.VisitorName;

			public SurveyVisitorName(string sLabel, string sValue, bool bRequired, 
				string sToolTip, int nDatabaseID)
			{
				Label=sLabel; 
				Value=sValue;
				Required=bRequired;
				ToolTip=sToolTip;
				DatabaseID=nDatabaseID;
			}
			public SurveyVisitorName(SurveyVisitorName svn):this(svn.Label,svn.Value,svn.Required,svn.ToolTip,svn.DatabaseID )
			{}
		}

		[Serializable]
		public class SurveyVisitorEmailAddress
		{
			/// <summary>
			/// VisitorEmailAddress returns the Value of the first instance of this type in a form.
			/// </summary>
			public readonly string Label;
			public string Value;
			public readonly bool Required;
			public readonly string ToolTip;
			public readonly int DatabaseID;
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.VisitorEmailAddress;

			public SurveyVisitorEmailAddress(string sLabel, string sValue, bool bRequired, 
				string sToolTip, int nDatabaseID)
			{
				Label=sLabel; 
				Value=sValue;
				Required=bRequired;
				ToolTip=sToolTip;
				DatabaseID=nDatabaseID;
			}
			public SurveyVisitorEmailAddress(SurveyVisitorEmailAddress sve):this(sve.Label,sve.Value,sve.Required,sve.ToolTip,sve.DatabaseID )
			{}
		}

		[Serializable]
		public class SurveyTextArea
		{
			/// <summary>
			/// Same fields as SurveyTextBox, and ConvertItemsToEmail renders it the same way.
			/// </summary>
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.TextArea ;
			public readonly string Label;
			public string Value;
			public readonly bool Required;
			public readonly string ToolTip;
			public readonly int DatabaseID;

			public SurveyTextArea(string sLabel, string sValue, bool bRequired, 
				string sToolTip, int nDatabaseID)
			{
				Label=sLabel; 
				Value=sValue;
				Required=bRequired;
				ToolTip=sToolTip;
				DatabaseID=nDatabaseID;
			}
			public SurveyTextArea(SurveyTextArea sta):this(sta.Label,sta.Value,sta.Required,sta.ToolTip,sta.DatabaseID )
			{}
		}

		[Serializable]
		public class SurveyRadioButtonGroup
		{
			public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.RadioButtonGroup ;
			/// <summary>
			/// ID matches the survey item ID that AddRadioButton looks up; m_htButtons holds
			/// SurveyRadioButton entries in the order added.
			/// </summary>
			public int ID;
			public string GroupLabel;
			ArrayList m_htButtons;
			public bool Required;
			public string ToolTip;
	
			public SurveyRadioButtonGroup(int nID, string sGroup, bool bRequired, string sToolTip)
			{
				ID=nID;
				GroupLabel=sGroup;
				Required=bRequired;
				ToolTip=sToolTip;
				m_htButtons = new ArrayList();
			}

			/// <summary>
			/// Chains to the main constructor, which creates the empty button list, then copies
			/// each button so the groups share no button objects.
			/// </summary>
			public SurveyRadioButtonGroup(SurveyRadioButtonGroup srb):
				this(srb.ID,srb.GroupLabel,srb.Required,srb.ToolTip)
			{
				foreach(SurveyRadioButton button in srb.Buttons)
					m_htButtons.Add (new SurveyRadioButton(button.Label,button.Checked,button.DatabaseID));
			}

			/// <summary>
			/// Appends under the button list's SyncRoot, the same object that Buttons exposes.
			/// </summary>
			public void AddButton(string sLabel, bool bChecked, int nDatabaseID)
			{
				lock (m_htButtons.SyncRoot)
				{
					m_htButtons.Add(new SurveyRadioButton(sLabel,bChecked,nDatabaseID));
				}
			}
		
			public ArrayList Buttons
			{
				get { return m_htButtons ;}
			}

			[Serializable]
			public class SurveyRadioButton
			{
				/// <summary>
				/// Checked is the only mutable field; ConvertItemsToEmail prints it as Selected or
				/// Unselected.
				/// </summary>
				public readonly ChatSurveyFieldType TypeEnumValue = ChatSurveyFieldType.RadioButton;
				public readonly string Label;
				public bool Checked;
				public readonly int DatabaseID;

				public SurveyRadioButton(string label, bool isChecked, int nDatabaseID)
				{
					Label=label;
					Checked=isChecked;
					DatabaseID=nDatabaseID;
				}
			}
		}
		#endregion //reusable survey item classes
	}
}
