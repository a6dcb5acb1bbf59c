/*
 * Holds four canned-response collections given by the caller: the account list, the account
 * shortcuts, the operator list and the operator shortcuts. It answers questions across them, such
 * as shortcut capacity, URL responses, duplicate text and bulk clearing. The All array fixes the
 * order in which these queries visit the collections.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Website;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
	/// <summary>
	/// The logged in operator's canned responses: the account's and the operator's own, each split into
	/// a list and the shortcuts (account shortcuts are Ctrl+1..9, operator shortcuts Ctrl+Shift+1..9).
	/// </summary>
	internal class CannedResponses
	{
		internal enum CannedResponseType
		{
			Account,
			Operator
		}

		/// <summary>
		/// Shortcut capacity is computed from the distance between each min and max value, which
		/// relies on the nine Shortcut values in each range being consecutive.
		/// </summary>
		internal static readonly Shortcut MinAccountShortcutValue = Shortcut.Ctrl1;
		internal static readonly Shortcut MaxAccountShortcutValue = Shortcut.Ctrl9;
		internal static readonly Shortcut MinOperatorShortcutValue = Shortcut.CtrlShift1;
		internal static readonly Shortcut MaxOperatorShortcutValue = Shortcut.CtrlShift9;

		internal CannedResponses(GuiAccountData accountData, CannedResponseSharedDataCollection accountCannedResponses, CannedResponseSharedDataCollection accountCannedResponseShortcuts, CannedResponseSharedDataCollection operatorCannedResponses, CannedResponseSharedDataCollection operatorCannedResponseShortcuts)
		{
			AccountCannedResponses = accountCannedResponses;
			AccountCannedResponseShortcuts = accountCannedResponseShortcuts;
			OperatorCannedResponses = operatorCannedResponses;
			OperatorCannedResponseShortcuts = operatorCannedResponseShortcuts;
		}

		internal CannedResponseSharedDataCollection AccountCannedResponses { get; private set; }
		internal CannedResponseSharedDataCollection AccountCannedResponseShortcuts { get; private set; }
		internal CannedResponseSharedDataCollection OperatorCannedResponses { get; private set; }
		internal CannedResponseSharedDataCollection OperatorCannedResponseShortcuts { get; private set; }

		internal int MaxAccountShortcutsAllowed
		{
			// Enum subtraction yields an int: Ctrl9 minus Ctrl1 is 8, and adding 1 gives 9
			// shortcuts.
			get { return MaxAccountShortcutValue - MinAccountShortcutValue + 1; }
		}

		internal int MaxOperatorShortcutsAllowed
		{
			get { return MaxOperatorShortcutValue - MinOperatorShortcutValue + 1; }
		}

		internal int NumberOfAccountShortcutsUnused
		{
			// With 3 account shortcuts stored, this is 9 - 3 = 6.
			get { return MaxAccountShortcutsAllowed - AccountCannedResponseShortcuts.Count; }
		}

		internal int NumberOfOperatorShortcutsUnused
		{
			get { return MaxOperatorShortcutsAllowed - OperatorCannedResponseShortcuts.Count; }
		}

		/// <summary>
		/// Every URL canned response, shortcuts first.
		/// </summary>
		internal CannedResponseSharedData[] GetUrlCannedResponses
		{
			get
			{
				// URLs come out in the order of All: account shortcuts, account list, operator
				// shortcuts, operator list. Within each collection, GetSequencedUrlCannedResponses
				// decides the order.
				List<CannedResponseSharedData> urls = new List<CannedResponseSharedData>();
				foreach (CannedResponseSharedDataCollection responses in All)
					urls.AddRange(responses.GetSequencedUrlCannedResponses());
				return urls.ToArray();
			}
		}

		internal bool AlreadyHaveCannedResponse(string text, bool ignoreCase)
		{
			// Stops at the first collection that contains the text; ignoreCase is passed straight
			// to each Contains.
			foreach (CannedResponseSharedDataCollection responses in All)
				if (responses.Contains(text, ignoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// Only the two list collections receive additions here; the shortcut collections are never
		/// added to by this method.
		/// </summary>
		internal void AddCannedResponse(CannedResponseType type, CannedResponseSharedData response)
		{
			(CannedResponseType.Account == type ? AccountCannedResponses : OperatorCannedResponses).Add(response);
		}

		internal void Clear()
		{
			// Empties the caller's collection objects in place, so anyone else holding the same
			// objects sees them emptied too.
			foreach (CannedResponseSharedDataCollection responses in All)
				responses.Clear();
		}

		private CannedResponseSharedDataCollection[] All
		{
			// A new array is built on every read, holding references to the live collections
			// rather than copies.
			get { return new CannedResponseSharedDataCollection[] { AccountCannedResponseShortcuts, AccountCannedResponses, OperatorCannedResponseShortcuts, OperatorCannedResponses }; }
		}
	}
}
