/*
 * Orders list view rows whose Tag holds CannedResponseSharedData, ignoring the sort column.
 */
using System;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.Utility;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
	/// <summary>
	/// Sorts canned responses: shortcuts first, then by response sequence.
	/// </summary>
	public class ListViewSortCannedResponse : ListViewSort
	{
		public ListViewSortCannedResponse(int sortColumn, bool ascending) : base(sortColumn, ascending)
		{
		}

		protected override int OnCompare(System.Windows.Forms.ListViewItem lvi, System.Windows.Forms.ListViewItem rvi)
		{
			int result;
			// Tags must be CannedResponseSharedData, or the cast throws.
			CannedResponseSharedData sdx = (CannedResponseSharedData)lvi.Tag;
			CannedResponseSharedData sdy = (CannedResponseSharedData)rvi.Tag;

			// A shortcut always sorts first, whatever the sequences are. When both rows are the
			// same kind, sequences 3 and 5 give a negative result.
			if (sdx.IsShortcut && (!sdy.IsShortcut))
			{
				result = -1;
			}
			else if ((!sdx.IsShortcut) && sdy.IsShortcut)
			{
				result = 1;
			}
			else
			{
				result = sdx.ResponseSequence.CompareTo(sdy.ResponseSequence);
			}

			return result;
		}

	}
}
