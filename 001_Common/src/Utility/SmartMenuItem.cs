/*
 * Wraps a tool strip menu item so it can be built in one call from text, a click handler, an
 * optional attached object and an optional shortcut. The public Tag field hides the inherited Tag
 * property, so code that reads Tag through a ToolStripMenuItem reference does not see this value.
 */
using System;
using System.Windows.Forms;

namespace FenvaLio.SightMax.Utility
{
	public class SmartMenuItem : ToolStripMenuItem
	{
		public Object Tag;

		public SmartMenuItem( String text, EventHandler onClick )
			: base( text, null, onClick )
		{
		}
		public SmartMenuItem( String text, EventHandler onClick, Object tag )
			: base( text, null, onClick )
		{
			Tag = tag;
		}
		public SmartMenuItem( String text, EventHandler onClick, Shortcut sc, Object tag )
			: base( text, null, onClick )
		{
			// Converts a Shortcut directly into Keys through its numeric value.
			ShortcutKeys = (Keys)sc;
			Tag = tag;
		}
	}
}
