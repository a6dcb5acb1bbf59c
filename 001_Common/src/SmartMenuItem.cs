using System;
using System.Windows.Forms;

namespace FenvaLio.SightMax
{
	/// <summary>
	/// Adds a generic, unconstrained object to the Windows Forms Menu Item
	/// so that its on demand and context menus can attach extra information
	/// to each item. Useful for maintaining a context-specific wrapper around
	/// menu events that is independent of any other context.
	/// </summary>
	public class SmartMenuItem : MenuItem
	{
		/// <summary>
		/// Holds whatever object the caller supplies, including null. Nothing in this class reads
		/// it.
		/// </summary>
		private object m_Tag = null;

		/// <summary>Creates a new smart menu item extension.</summary>
		/// <param name="text">Item's label text</param>
		/// <param name="onClick">Item's OnClick delegate</param>
		/// <param name="tag">Item's tag object</param>
		public SmartMenuItem( string text, EventHandler onClick, object tag ) : base( text, onClick )
		{
			// The tag is stored as given, so a click handler can cast it back to recover the
			// item's own context.
			m_Tag = tag;
		}

		/// <summary>Gets or sets the generic object contained by this
		/// tagged instance (can be retrieved and cast by user applications
		/// to do whatever you wish).</summary>
		/// <value>Object to be included with the menu item.</value>
		public object Tag
		{
			get { return m_Tag; }
			set { m_Tag = value; }
		}
	}
}
