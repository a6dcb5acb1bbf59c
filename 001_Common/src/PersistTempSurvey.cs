/*
 * Writes a preview survey form to the database and then makes it the queue's live form.
 * PersistCallback does all database work in one RepeatableRead transaction: sp_replace_survey
 * yields a new survey ID from the live survey's ID, sp_add_survey_item stores each item row, and
 * the check box and radio button procedures store the options of group items. The IDs the database
 * returns are written back into the form's DataSet. That DataSet becomes a new SurveyForm,
 * installed in the ChatQueue before the commit. Any failure rolls back and rethrows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;


namespace FenvaLio.SightMax
{
	public class PersistTempSurvey
	{
		private int _originalSurveyID;
		private int _queueID;
		private SurveyForm _tempSurveyToPersist;
		private ChatSurveyType _surveyType;
		private ChatQueue _chatQueue;
		private string _sqlConnString;

		/// <summary>
		/// Only stores its arguments; no database work happens until PersistCallback.
		/// </summary>
		public PersistTempSurvey( int originalSurveyID, int queueID, SurveyForm tempSurveyToPersist, ChatSurveyType surveyType,ChatQueue chatQueue, string sqlConnString )
		{
			_originalSurveyID = originalSurveyID;
			_queueID = queueID;
			_tempSurveyToPersist = tempSurveyToPersist;
			_surveyType = surveyType;
			_chatQueue = chatQueue;
			_sqlConnString = sqlConnString;
		}


		private ChatSurveyType SurveyTypeToPersist
		{
			get
			{
				ChatSurveyType type = _surveyType;

				switch( _surveyType )
				{
					case ChatSurveyType.PreChatPreview:
						type = ChatSurveyType.PreChat;
						break;

					case ChatSurveyType.OfflinePreview:
						type = ChatSurveyType.Offline;
						break;
				}

				return type;
			}
		}


		public void PersistCallback( )
		{
			SqlConnection sqlConn = null;
			SqlTransaction sqlTran = null;
			try
			{
				sqlConn = new SqlConnection( _sqlConnString );
				sqlConn.Open( );
				// RepeatableRead keeps rows read by this transaction locked until commit or
				// rollback.
				sqlTran = sqlConn.BeginTransaction( IsolationLevel.RepeatableRead );

				///////////////////////
				// Store Survey
				//
				SqlCommand cmd = sqlConn.CreateCommand( );
				cmd.Transaction = sqlTran;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "sp_replace_survey";

				SqlParameter paramOrigSurveyID	= cmd.Parameters.Add( "@CurrentSurveyID", SqlDbType.Int);
				SqlParameter paramNewDesc		= cmd.Parameters.Add( "@NewSurveyDesc", SqlDbType.VarChar, 256 );
				SqlParameter paramQueuesUsing	= cmd.Parameters.Add( "@QueuesUsingCurrentSurvey", SqlDbType.Int );
				SqlParameter paramChatsUsing	= cmd.Parameters.Add( "@ChatsUsingCurrentSurvey", SqlDbType.Int );
				SqlParameter paramNewSurveyID	= cmd.Parameters.Add( "@NewSurveyID", SqlDbType.Int );

				paramQueuesUsing.Direction		= ParameterDirection.Output;
				paramChatsUsing.Direction		= ParameterDirection.Output;
				paramNewSurveyID.Direction		= ParameterDirection.Output;
			
				paramOrigSurveyID.Value			= _originalSurveyID;
				Trace.WriteLine( string.Format( "PersistTempSurvey - setting current survey id to {0}", _originalSurveyID ));
				paramNewDesc.Value				= System.DBNull.Value;

				cmd.ExecuteNonQuery();

				// The new survey ID returned by sp_replace_survey is stamped on every item row
				// below.
				int surveyID = (int)paramNewSurveyID.Value;

				///////////////////////////
				// Store survey item rows
				//
				cmd = sqlConn.CreateCommand( );
				cmd.Transaction = sqlTran;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "sp_add_survey_item";

				// Parameters are created once and reused for every row; only their values change
				// per row.
				SqlParameter paramQueueID		= cmd.Parameters.Add( "@QueueID", SqlDbType.Int );
				SqlParameter paramLabel			= cmd.Parameters.Add( "@Label", SqlDbType.VarChar, 256 );
				SqlParameter paramDesc			= cmd.Parameters.Add( "@Description", SqlDbType.VarChar, 256 );
				SqlParameter paramFieldType		= cmd.Parameters.Add( "@FieldType", SqlDbType.Int );
				SqlParameter paramSequence		= cmd.Parameters.Add( "@Sequence", SqlDbType.Int );
				SqlParameter paramRequired		= cmd.Parameters.Add( "@Required", SqlDbType.Bit );
				SqlParameter paramPrePopulate	= cmd.Parameters.Add( "@PrePopulate", SqlDbType.VarChar, 256 );
				SqlParameter paramSurveyType	= cmd.Parameters.Add( "@SurveyType", SqlDbType.Int );
				SqlParameter paramToolTip		= cmd.Parameters.Add( "@ToolTip", SqlDbType.VarChar, 256 );
				SqlParameter paramLiveVisible	= cmd.Parameters.Add( "@LiveSurvey", SqlDbType.Bit );
				SqlParameter paramSurveyID		= cmd.Parameters.Add( "@SurveyID", SqlDbType.Int );
				SqlParameter paramSurveyItemID	= cmd.Parameters.Add( "@SurveyItemID", SqlDbType.Int );

				paramSurveyItemID.Direction		= ParameterDirection.Output;


				DataSet ds = _tempSurveyToPersist.SurveyItemsDataSet;
				DataTable surveyItems	= ds.Tables["SurveyItems"];
				DataTable radioTable	= ds.Tables["RadioButtons"];
				DataTable cbTable		= ds.Tables["CheckBoxes"];

				// dbSeqID numbers the items 1, 2, 3 in row order. dbItemID restarts at zero for
				// each item and numbers that item's options, so an item with three options gets
				// sub-sequences 1, 2, 3.
				int dbSeqID = 0;
				int dbItemID = 0;
				foreach( DataRow dr in surveyItems.Rows )
				{
					dbItemID					= 0;
					paramQueueID.Value			= _queueID;
					paramLabel.Value			= dr[_tempSurveyToPersist.ColFieldLabel];
					paramDesc.Value				= System.DBNull.Value;
					paramFieldType.Value		= dr[_tempSurveyToPersist.ColFieldType];
					paramSequence.Value			= ++dbSeqID;
					paramRequired.Value			= dr[_tempSurveyToPersist.ColRequired];
					paramPrePopulate.Value		= dr[_tempSurveyToPersist.ColPrePopulate];
					paramSurveyType.Value		= SurveyTypeToPersist;
					paramToolTip.Value			= dr[_tempSurveyToPersist.ColToolTip];
					paramLiveVisible.Value		= dr[_tempSurveyToPersist.ColLiveSurveyItem];
					paramSurveyID.Value			= surveyID;

					dr[_tempSurveyToPersist.ColSurveyID] = surveyID;
					// Set to the same value on every row; with no item rows the form keeps its old
					// SurveyID.
					_tempSurveyToPersist.SurveyID = surveyID;

					Trace.WriteLine( string.Format( "PersistTempSruvey - Setting survey id in item row to {0}", dr[_tempSurveyToPersist.ColSurveyID]) );
					cmd.ExecuteNonQuery();

					int surveyItemID = (int)paramSurveyItemID.Value;
					// Converts the stored field type to ChatSurveyFieldType; only the two group
					// types have option rows to store.
					switch( (ChatSurveyFieldType)Enum.ToObject( typeof(ChatSurveyFieldType), dr[_tempSurveyToPersist.ColFieldType] ) )
					{
						case ChatSurveyFieldType.CheckBoxGroup:
						{
							SqlCommand subCmd = sqlConn.CreateCommand( );
							subCmd.Transaction = sqlTran;
							subCmd.CommandType = CommandType.StoredProcedure;
							subCmd.CommandText = "sp_add_survey_check_box_subitem";
							SqlParameter paramSurveyItemsID	= subCmd.Parameters.Add( "@SurveyItemsID", SqlDbType.Int ); 
							SqlParameter paramLbl			= subCmd.Parameters.Add( "@Label", SqlDbType.VarChar, 256 );
							SqlParameter paramSelected		= subCmd.Parameters.Add( "@Selected", SqlDbType.Bit );
							SqlParameter paramSubSeq		= subCmd.Parameters.Add( "@Sequence", SqlDbType.Int );
							SqlParameter paramSubID			= subCmd.Parameters.Add( "@SubItemID", SqlDbType.Int );
							paramSubID.Direction			= ParameterDirection.Output;

							foreach ( DataRow subDr in cbTable.Rows )
							{
								// Options are matched on the item's old ID, still in
								// ColSurveyItemID at this point. Each matched row is relinked to
								// the new item ID and given its new option ID.
								if( (int)subDr[_tempSurveyToPersist.ColSurveyItemsID_CB] == (int)dr[_tempSurveyToPersist.ColSurveyItemID] )
								{
									paramSurveyItemsID.Value	= surveyItemID; 
									paramLbl.Value				= subDr[_tempSurveyToPersist.ColLabel_CB];
									paramSelected.Value			= subDr[_tempSurveyToPersist.ColSelected_CB];
									paramSubSeq.Value			= ++dbItemID;
									subCmd.ExecuteNonQuery();

									subDr[_tempSurveyToPersist.ColSurveyItemsID_CB] = surveyItemID;
									subDr[_tempSurveyToPersist.ColItemID_CB] = (int)paramSubID.Value;
								}
							}
							break;
						}

						case ChatSurveyFieldType.RadioButtonGroup:
						{
							SqlCommand subCmd = sqlConn.CreateCommand( );
							subCmd.Transaction = sqlTran;
							subCmd.CommandType = CommandType.StoredProcedure;
							subCmd.CommandText = "sp_add_survey_radio_button_subitem";
							SqlParameter paramSurveyItemsID	= subCmd.Parameters.Add( "@SurveyItemsID", SqlDbType.Int ); 
							SqlParameter paramLbl			= subCmd.Parameters.Add( "@Label", SqlDbType.VarChar, 256 );
							SqlParameter paramSelected		= subCmd.Parameters.Add( "@Selected", SqlDbType.Bit );
							SqlParameter paramSubSeq		= subCmd.Parameters.Add( "@Sequence", SqlDbType.Int );
							SqlParameter paramSubID			= subCmd.Parameters.Add( "@SubItemID", SqlDbType.Int );
							paramSubID.Direction			= ParameterDirection.Output;

							foreach ( DataRow subDr in radioTable.Rows )
							{
								// Same matching and relinking as the check box loop, applied to
								// the RadioButtons table.
								if( (int)subDr[_tempSurveyToPersist.ColSurveyItemsID_RB] == (int)dr[_tempSurveyToPersist.ColSurveyItemID] )
								{
									paramSurveyItemsID.Value	= surveyItemID; 
									paramLbl.Value				= subDr[_tempSurveyToPersist.ColLabel_RB];
									paramSelected.Value			= subDr[_tempSurveyToPersist.ColSelected_RB];
									paramSubSeq.Value			= ++dbItemID;
									subCmd.ExecuteNonQuery();

									subDr[_tempSurveyToPersist.ColSurveyItemsID_RB] = surveyItemID;
									subDr[_tempSurveyToPersist.ColItemID_RB] = (int)paramSubID.Value;
								}
							}
							break;
						}
					}
					// Overwritten only after the option loops, which still need the old ID to find
					// this item's options.
					dr[_tempSurveyToPersist.ColSurveyItemID] = surveyItemID;

				}
		
				// ChatQueue passes a preview type, which stays as is. A live type is turned into
				// its preview type, so the new form goes in under the preview key and
				// MakeTempSurveyLive then promotes it.
				ChatSurveyType  surveyType = _surveyType;
				switch( _surveyType )
				{
					case ChatSurveyType.PreChat:
						surveyType = ChatSurveyType.PreChatPreview;
						break;

					case ChatSurveyType.Offline:
						surveyType = ChatSurveyType.OfflinePreview;
						break;
				}
				// Builds the new form from the updated DataSet, which now carries the database
				// IDs.
				SurveyForm newTempSurvey = new SurveyForm( surveyType, _tempSurveyToPersist.QueueEmailAddress, ds );
				// The old preview is cleared first because AddTempSurvey does not overwrite an
				// existing form.
				_chatQueue.RemoveTempSurvey(surveyType);
				_chatQueue.AddTempSurvey( surveyType, newTempSurvey );
				_chatQueue.MakeTempSurveyLive(surveyType);
				sqlTran.Commit();
			}
			catch
			{
				// sqlTran is null when Open or BeginTransaction failed, and then there is nothing
				// to roll back; throw rethrows the original exception.
				if (sqlConn != null && sqlTran != null)
					sqlTran.Rollback();

				throw;
			}
			finally
			{
				// While the connection is open, an empty ReadCommitted transaction is begun and
				// committed before Close, which leaves the session at ReadCommitted rather than
				// RepeatableRead.
				if (sqlConn != null && ConnectionState.Open == sqlConn.State)
				{
					sqlTran = sqlConn.BeginTransaction( IsolationLevel.ReadCommitted );
					sqlTran.Commit();

					sqlConn.Close();
				}
			}
		}
	}
}
