/*
 * Fills a drop-down-only combo with every SegmentTranslatedType value and returns the selected
 * item cast back to that enum.
 */
using System;
using System.Windows.Forms;
using FenvaLio.SightMax.Chat;

namespace FenvaLio.SightMax.OperatorGUIv3.Chat
{
    /// <summary>Picks the language an operator's chat text is translated to.</summary>
    public class LanguageControl : UserControl
    {
        private ComboBox m_cbLanguage;

        public LanguageControl()
        {
            m_cbLanguage = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (object language in Enum.GetValues(typeof(SegmentTranslatedType)))
                m_cbLanguage.Items.Add(language);
            // Selecting index 0, the lowest value since Enum.GetValues sorts by value, keeps
            // SelectedItem non-null so the cast in Language has an item to unbox; an enum with no
            // values would throw here.
            m_cbLanguage.SelectedIndex = 0;
            Controls.Add(m_cbLanguage);
        }

        public SegmentTranslatedType Language
        {
            get { return (SegmentTranslatedType)m_cbLanguage.SelectedItem; }
        }
    }
}
