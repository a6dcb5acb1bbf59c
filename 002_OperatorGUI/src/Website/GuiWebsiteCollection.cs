/*
 * Stores websites keyed by their Int32 DataBaseID over DictionaryBase. OnValidate runs for every
 * insert and set and rejects non-Int32 keys and null or non-GuiWebsite values. Lookups by a
 * missing ID return null instead of throwing.
 */
using System;
using System.Collections;

namespace FenvaLio.SightMax.OperatorGUIv3.Website
{
	public class GuiWebsiteCollection : DictionaryBase
	{
		public GuiWebsiteCollection()
		{
		}

		/// <summary>
		/// DictionaryBase calls this before storing an entry, so invalid keys or values never reach
		/// the dictionary.
		/// </summary>
		protected override void OnValidate(Object key, Object value)
		{
			base.OnValidate(key, value);
			if(!(key is Int32))
			{
				throw new ArgumentException("The key must be of type Int32", "key");
			}
			if(value == null)
			{
				throw new ArgumentNullException("value", "The value can not be a null reference.");
			}
			if(!(value is GuiWebsite))
			{
				throw new ArgumentException("The value must be of type GuiWebsite.", "value");
			}
		}

		internal void Add(GuiWebsite site)
		{
			if(site == null)
			{
				throw new ArgumentNullException("site", "site must be a valid instance of an GuiWebsite");
			}
			// The key is taken from the site's DataBaseID. Adding a second site with the same ID
			// throws, because the underlying Hashtable's Add rejects duplicate keys.
			Dictionary.Add(site.SharedData.DataBaseID, site);
		}

		/// <summary>
		/// Returns the removed site, or null when the ID is absent, in which case nothing changes.
		/// </summary>
		internal GuiWebsite Remove(Int32 websiteDataBaseID)
		{
			GuiWebsite tid = (GuiWebsite)Dictionary[websiteDataBaseID];
			if(tid != null)
			{
				Dictionary.Remove(websiteDataBaseID);
			}
			return tid; //return removed item or null if the item is not in the collection.
		}

		internal GuiWebsite Remove(GuiWebsite site)
		{
			if(site == null)
			{
				throw new ArgumentNullException("site", "site must be a valid instance of an GuiWebsite");
			}
			return this.Remove(site.SharedData.DataBaseID);
		}

		internal bool ContainsValue(GuiWebsite site)
		{
			if(site == null)
			{
				throw new ArgumentNullException("site", "site must be a valid instance of an GuiWebsite");
			}
			return this.Contains(site.SharedData.DataBaseID);
		}

		internal bool Contains(Int32 websiteDataBaseID)
		{
			return Dictionary.Contains(websiteDataBaseID);
		}

		internal ICollection Values
		{
			get {return Dictionary.Values;}
		}

		/// <summary>
		/// Read-only; yields null for an unknown ID, which callers such as the session constructor
		/// check for.
		/// </summary>
		internal GuiWebsite this[Int32 websiteDataBaseID]
		{
			get {return (GuiWebsite)Dictionary[websiteDataBaseID];}
		}
	}
}
