/*
 * Exercises the survey model with a fixed eight-item pre-chat survey. The survey is rendered as
 * HTML, as plain text and into an ASP.NET Table, then reordered, pruned and deep-copied. The older
 * SurveyForm type is also covered: it is built from a DataSet or by Add calls, turned into mail
 * text, cloned and asked for the chat name. Every test that changes items calls Build for a fresh
 * survey, so no change carries over to another test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.UI.WebControls;
using FenvaLio.SightMax;
using FenvaLio.SightMax.Chat.Visitor;
using FenvaLio.SightMax.Utility;
using Xunit;

namespace SightMax.Tests
{
    public class SurveyTests
    {
        /// <summary>
        /// Each item is handed the collection it joins, and group children are handed their group.
        /// Top-level IDs run 1 to 8, and children use 71/72 and 81/82.
        /// </summary>
        static Survey Build()
        {
            Survey s = new Survey(7, SurveyType.PreChat, "pre");
            SurveyItemCollection items = s.SurveyItems;
            items.Add(new SurveyItemLabel(items, 1, "Welcome"));
            items.Add(new SurveyItemVisitorName(items, 2, "Name", "Bob", true, ""));
            // Two addresses joined by a semicolon. Setting SendEmailTranscript is what later makes
            // the renderers show "(Send Transcript)" and a transcript check box row.
            SurveyItemVisitorEmailAddress mail = new SurveyItemVisitorEmailAddress(items, 3, "Email", "a@x;b@x", false, "", true);
            mail.SendEmailTranscript = true;
            items.Add(mail);
            items.Add(new SurveyItemTextBox(items, 4, "Order", "A1", true, ""));
            items.Add(new SurveyItemTextArea(items, 5, "Notes", "n", false, ""));
            items.Add(new SurveyItemIndividualCheckBox(items, 6, "Call me", true, ""));
            SurveyItemCheckBoxGroup g = new SurveyItemCheckBoxGroup(items, 7, "Topics", "", false);
            g.CheckBoxes.Add(new SurveyItemGroupCheckBox(g, 71, "Sales", true, ""));
            g.CheckBoxes.Add(new SurveyItemGroupCheckBox(g, 72, "Support", false, ""));
            items.Add(g);
            SurveyItemRadioButtonGroup r = new SurveyItemRadioButtonGroup(items, 8, "Happy?", true, "");
            r.RadioButtons.Add(new SurveyItemRadioButton(r, 81, "Yes", true));
            r.RadioButtons.Add(new SurveyItemRadioButton(r, 82, "No", false));
            items.Add(r);
            return s;
        }

        /// <summary>
        /// Joins labels with commas so the order of a collection can be compared as one string.
        /// </summary>
        static string Labels(IEnumerable<SurveyItemBase> items)
        {
            return string.Join(",", items.Select(i => i.Label));
        }

        [Fact]
        public void SurveyIsRenderedAsHtmlAndPlainText()
        {
            string html = RenderSurvey.Html(Build());
            // The heading names the survey type ("Pre-Chat Survey"), not the survey's own name
            // "pre".
            Assert.StartsWith("<DIV class=\"surveyheading\">Pre-Chat Survey</DIV>\r\n\r\n<HR>", html);
            Assert.Contains("\"surveyitemheading\">Email (Send Transcript)</DIV>\r\n<DIV class=\"surveyresponse\">a@x;b@x</DIV>", html);
            Assert.Contains("<input disabled type=\"radio\" checked>Yes</DIV>", html);
            // A null survey renders as null, not as an empty string.
            Assert.Null(RenderSurvey.Html(null));
            // Each item is followed by a blank line except the last. Name and email items get
            // fixed prefixes, and text items put the label on one line and the value on the next.
            // Groups append their kind in parentheses and indent each child by three spaces with
            // Checked or Unchecked.
            Assert.Equal("Welcome\r\n\r\nVisitor's name: Bob\r\n\r\nVisitor's email addresses:\r\na@x;b@x\r\n\r\nOrder\r\nA1\r\n\r\n" +
                "Notes\r\nn\r\n\r\nCall me - Checked\r\n\r\nTopics (Check Boxes)\r\n   Sales - Checked\r\n   Support - Unchecked\r\n\r\n" +
                "Happy? (Radio Buttons)\r\n   Yes - Checked\r\n   No - Unchecked", RenderSurvey.PlainText(Build()));
        }

        [Fact]
        public void SurveyFormIsRenderedIntoAnAspNetTable()
        {
            // The transcript check box takes its caption from CustomVis.xml in the base directory;
            // the assertion below shows the surrounding spaces are trimmed. The file is deleted in
            // finally, so no other test finds it.
            string customVis = AppDomain.CurrentDomain.BaseDirectory + "CustomVis.xml";
            File.WriteAllText(customVis, "<Custom><EmailTranscript> Send me a copy </EmailTranscript></Custom>");
            Table table = new Table();
            // Passed by ref through every Render call, so the item controls take their IDs from
            // one running counter, which ends at 17 for this survey.
            int id = 0;
            try
            {
                foreach (SurveyItemBase item in Build().SurveyItems)
                    item.Render(table, ref id, true);
            }
            finally
            {
                File.Delete(customVis);
            }
            // There are nine rows for eight items because the email item takes two, the second
            // holding the transcript check box. That puts Order in row 4 and the radio group in
            // row 8, where Yes is checked.
            Assert.Equal(9, table.Rows.Count);
            Assert.Equal(17, id);
            Assert.Equal("Send me a copy", ((CheckBox)table.Rows[3].Cells[1].Controls[0]).Text);
            // The required Order box gets a validator that points at the text box by its generated
            // ID.
            Assert.Equal("FenvaLio7", ((RequiredFieldValidator)table.Rows[4].Cells[1].Controls[1]).ControlToValidate);
            Assert.True(((RadioButton)table.Rows[8].Cells[0].Controls[1]).Checked);
        }

        [Fact]
        public void SurveyItemsAreMovedDeletedAndCopied()
        {
            Survey s = Build();
            SurveyItemCollection items = s.SurveyItems;
            // Email moves up and then back down, leaving the order unchanged. Calling MoveDown on
            // the last item (Happy?) leaves it in place, and MoveUp then puts it above Topics.
            // Deleting Welcome leaves the expected seven.
            items[2].MoveUp();
            items[1].MoveDown();
            items[7].MoveDown();
            items[7].MoveUp();
            items[0].Delete();
            Assert.Equal("Name,Email,Order,Notes,Call me,Happy?,Topics", Labels(items));
            SurveyItemCheckBoxGroup group = (SurveyItemCheckBoxGroup)items[6];
            // Support moves above Sales within its group.
            group.CheckBoxes[1].MoveUp();
            Assert.Equal("Support,Sales", Labels(group.CheckBoxes));
            SurveyItemRadioButtonGroup radios = (SurveyItemRadioButtonGroup)items[5];
            radios.RadioButtons[1].Delete();
            Assert.Equal("Yes", Labels(radios.RadioButtons));

            // The copy must render the same text. Changing the copy, including inside a nested
            // group, must leave the original's order and its group's two check boxes untouched, so
            // the copy is deep.
            Survey copy = s.CreateCopyOfSurvey();
            Assert.Equal(RenderSurvey.PlainText(s), RenderSurvey.PlainText(copy));
            ((SurveyItemCheckBoxGroup)copy.SurveyItems[6]).CheckBoxes[0].Delete();
            // Index 6 of the copy is Topics; moving it up swaps it with Happy?.
            copy.SurveyItems[6].MoveUp();
            Assert.Equal("Name,Email,Order,Notes,Call me,Topics,Happy?", Labels(copy.SurveyItems));
            Assert.Equal("Name,Email,Order,Notes,Call me,Happy?,Topics", Labels(items));
            Assert.Equal(2, group.CheckBoxes.Count);
        }

        [Fact]
        public void MoveUpOnTheFirstItemKeepsIt()
        {
            // Each of the eight items in turn is placed first, and MoveUp must then leave the
            // order as it was. The first child of each group is checked the same way afterwards.
            for (int i = 0; i < 8; i++)
            {
                SurveyItemCollection items = Build().SurveyItems;
                SurveyItemBase item = items[i];
                items.RemoveAt(i);
                items.Insert(0, item);
                string order = Labels(items);
                item.MoveUp();
                Assert.Equal(order, Labels(items));
            }
            SurveyItemCollection all = Build().SurveyItems;
            SurveyItemCheckBoxGroup g = (SurveyItemCheckBoxGroup)all[6];
            g.CheckBoxes[0].MoveUp();
            Assert.Equal("Sales,Support", Labels(g.CheckBoxes));
            SurveyItemRadioButtonGroup r = (SurveyItemRadioButtonGroup)all[7];
            r.RadioButtons[0].MoveUp();
            Assert.Equal("Yes,No", Labels(r.RadioButtons));
        }

        [Fact]
        public void LegacySurveyFormIsBuiltFromItsDataSetAndMailed()
        {
            // Item rows are 1, 2 and 4 with sequences 0, 1 and 3, so neither IDs nor sequences
            // need to be contiguous.
            DataSet ds = new DataSet();
            DataTables.Add(ds, new[] { "SurveyID", "SurveyItemID", "FieldType", "Label", "Required", "PrePopulate", "ToolTip", "Sequence", "LiveSurvey" },
                new object[] { 40, 1, (int)ChatSurveyFieldType.Label, "Hello", false, null, null, 0, true },
                new object[] { 40, 2, (int)ChatSurveyFieldType.VisitorName, "Name", true, "Bob", "tip", 1, true },
                new object[] { 40, 4, (int)ChatSurveyFieldType.RadioButtonGroup, "Happy?", false, null, null, 3, true });
            // The radio rows belong to item 4 through SurveyItemsID. The check box and dropdown
            // tables have columns but no rows.
            DataTables.Add(ds, new[] { "SurveyItemsID", "Label", "Selected", "Sequence", "RadioButtonID" },
                new object[] { 4, "Yes", true, 0, 41 }, new object[] { 4, "No", false, 1, 42 });
            DataTables.Add(ds, new[] { "SurveyItemsID", "Label", "Selected", "Sequence", "CheckBoxID" });
            DataTables.Add(ds, new[] { "SurveyItemsID", "Label", "Selected", "Sequence", "DropDownOrListID" });

            SurveyForm form = new SurveyForm(ChatSurveyType.PreChat, "queue@x", ds);
            // SurveyID comes from the data rows.
            Assert.Equal(40, form.SurveyID);
            // A label stands alone, and a field gives its label, a tab and its value. A radio
            // group lists each button with Selected or Unselected. Every entry, the last included,
            // ends with a blank line.
            string mail = "Hello\r\n\r\nName\tBob\r\n\r\nHappy?\r\n\r\nYes\tSelected\r\n\r\nNo\tUnselected\r\n\r\n";
            Assert.Equal(mail, form.ConvertItemsToEmail());
            // The clone must produce the same mail text as the original.
            Assert.Equal(mail, form.Clone().ConvertItemsToEmail());
        }

        [Fact]
        public void LegacyChatNameIsFoundWhereverTheNameFieldIs()
        {
            // ChatName is taken from the visitor-name item's value, not from the other text box.
            SurveyForm form = new SurveyForm(ChatSurveyType.PreChat, "queue@x");
            form.AddVisitorName("Name", "Bob", true, "", 1);
            form.AddTextBox("Order", "A1", false, "", 2);
            Assert.Equal("Bob", form.ChatName);
        }

        [Fact]
        public void LegacyChatSurveyKeepsTheSurveyOfEveryChat()
        {
            // Keyed by chat ID, each with a list of HTML pieces. Both chats' pieces must appear,
            // so neither chat is dropped.
            Hashtable chats = new Hashtable { { 12, new ArrayList { "<i>first</i>" } }, { 13, new ArrayList { "<i>second</i>" } } };
            string html = SurveyForm.FormatChatSurvey(chats, ChatSurveyType.PreChat);
            Assert.Contains("<i>first</i>", html);
            Assert.Contains("<i>second</i>", html);
        }
    }
}
