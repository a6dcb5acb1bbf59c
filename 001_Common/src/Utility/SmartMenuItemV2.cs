/*
 * A Windows Forms menu item whose constructors set its text and attach the click handler.
 * Depending on the overload, they also store an arbitrary object in the public Tag field and
 * assign a keyboard shortcut.
 */
using System;
using System.Windows.Forms;

namespace FenvaLio.SightMax.Utility
{
    class SmartMenuItemV2: MenuItem 
    {
        public object Tag;

        public SmartMenuItemV2(string text, EventHandler onClick)
        {
            Click += onClick;
            Text = text;
        }

        public SmartMenuItemV2(string text, EventHandler onClick, object tag)
        {
            Tag = tag;
            Click += onClick;
            Text = text;
        }

        public SmartMenuItemV2(string text, EventHandler onClick, Shortcut sc, object tag)
        {
            Tag = tag;
            Text = text;
            Click += onClick;
            this.Shortcut = sc;
        }
    }
}
