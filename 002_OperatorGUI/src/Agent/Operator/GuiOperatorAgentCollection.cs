/*
 * Keeps operator agents in a non-generic DictionaryBase keyed by SharedData.DataBaseID, with typed
 * add, remove and lookup wrappers around it.
 */
using System;
using System.Collections;

namespace FenvaLio.SightMax.OperatorGUIv3.Agent.Operator
{
	/// <summary>
	/// The account's operators, keyed by their database ID.
	/// </summary>
	internal class GuiOperatorAgentCollection : DictionaryBase
	{
		internal void Add(GuiOperatorAgent op)
		{
			if(op == null)
			{
				throw new ArgumentNullException("op", "op must be a valid instance of an GuiOperatorAgent");
			}
			// Dictionary.Add throws ArgumentException if an operator with this DataBaseID is
			// already stored.
			Dictionary.Add(op.SharedData.DataBaseID, op);
		}

		internal void Remove(Int32 operatorDataBaseID)
		{
			Dictionary.Remove(operatorDataBaseID);
		}

		internal void Remove(GuiOperatorAgent op)
		{
			this.Remove(op.SharedData.DataBaseID);
		}

		internal ICollection Values
		{
			get {return Dictionary.Values;}
		}

		internal GuiOperatorAgent this[Int32 operatorDataBaseID]
		{
			// An unknown ID yields null rather than an exception, because the underlying Hashtable
			// returns null for missing keys.
			get {return (GuiOperatorAgent)Dictionary[operatorDataBaseID];}
		}
	}
}
