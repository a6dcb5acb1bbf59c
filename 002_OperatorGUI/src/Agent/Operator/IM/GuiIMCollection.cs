using System;
using System.Collections;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Operator.IM
{
	/// <summary>
	/// The open IM windows, keyed by the database ID of the other operator.
	/// </summary>
	internal class GuiIMCollection : DictionaryBase
	{
		/// <summary>
		/// One dialog per other operator. Adding a second dialog for the same ID throws.
		/// </summary>
		internal void Add(Int32 operatorDataBaseID, IMDlg dlg)
		{
			Dictionary.Add(operatorDataBaseID, dlg);
		}

		internal void Remove(Int32 operatorDataBaseID)
		{
			Dictionary.Remove(operatorDataBaseID);
		}

		/// <summary>
		/// Returns null when no window is open for that operator.
		/// </summary>
		internal IMDlg this[Int32 operatorDataBaseID]
		{
			get {return (IMDlg)Dictionary[operatorDataBaseID];}
		}
	}
}
