/*
 * Renders a visitor survey either as read-only HTML or as plain text. Both methods walk the
 * survey's items in order, switch on each item's type and cast the item to the matching class.
 * Html also prepends a heading chosen by survey type, and it returns null for a null survey, which
 * callers use to show a "no survey" line.
 */
using System;
using System.Text;
using FenvaLio.SightMax.Chat.Visitor;

namespace FenvaLio.SightMax.Utility
{
	public class RenderSurvey
	{
		/// <summary>
		/// The format strings below take a label in {0} and either a response or "checked" in {1}.
		/// Inputs are rendered disabled, so the page only displays the answers.
		/// </summary>
		private const string SURVEY_HEADER =	"<DIV class=\"surveyheading\">{0}</DIV>\r\n\r\n";
								
		private const string SURVEY_LABEL =	"<DIV class=\"surveyitemheading\">{0}</DIV>\r\n";

		private const string SURVEY_LABEL_AND_DATA = "<DIV class=\"surveyitemheading\">{0}</DIV>\r\n" +
										"<DIV class=\"surveyresponse\">{1}</DIV>\r\n\r\n";

		/// <summary>
		/// A standalone check box uses the surveyresponse2 class, while check boxes inside a group
		/// use surveyresponse through SURVEY_CHK_BOX.
		/// </summary>
		private const string SURVEY_INDIVIDUAL_CHK_BOX = "<DIV class=\"surveyresponse2\"><input disabled type=\"checkbox\" {1}>{0}</DIV>\r\n\r\n";

		private const string SURVEY_RADIO_BTN = "<DIV class=\"surveyresponse\"><input disabled type=\"radio\" {1}>{0}</DIV>\r\n\r\n";

		private const string SURVEY_CHK_BOX = "<DIV class=\"surveyresponse\"><input disabled type=\"checkbox\" {1}>{0}</DIV>\r\n\r\n";

		public static string Html (Survey survey)
		{
			if (null == survey)
				return null;

			string sSurvey;

			switch (survey.Type)
			{
				case SurveyType.PreChat:
					sSurvey = string.Format (SURVEY_HEADER + "<HR>",
											 "Pre-Chat Survey");
					break;

				case SurveyType.Offline:
					sSurvey = string.Format (SURVEY_HEADER + "<HR>",
											 "Offline Survey");
					break;

				case SurveyType.PostChat:
					sSurvey = string.Format (SURVEY_HEADER + "<HR>",
											 "Post-Chat Survey");
					break;

				default:
					// With an unrecognised survey type, sSurvey stays null. The += below treats
					// null as empty, so the items still render without a heading, and such a
					// survey with no items returns null just as a missing survey does.
					sSurvey = null;
					break;
			}

			foreach (SurveyItemBase si in survey.SurveyItems)
			{
				switch (si.Type)
				{
					case SurveyItemType.CheckBox:
						// Each cast assumes the item's Type matches its runtime class; a mismatch
						// throws InvalidCastException. Item types with no case are skipped.
						SurveyItemIndividualCheckBox c = (SurveyItemIndividualCheckBox)si;
						sSurvey += string.Format (SURVEY_INDIVIDUAL_CHK_BOX,
												  c.Label,
												  c.IsChecked ? "checked" : "");
						break;

					case SurveyItemType.CheckBoxGroup:
						SurveyItemCheckBoxGroup cbg = (SurveyItemCheckBoxGroup)si;
						sSurvey += string.Format (SURVEY_LABEL, cbg.Label);

						foreach (SurveyItemGroupCheckBox item in cbg.CheckBoxes)
							sSurvey += string.Format (SURVEY_CHK_BOX,
													  item.Label,
													  item.IsChecked ? "checked" : "");

						break;

					case SurveyItemType.Label:
						SurveyItemLabel label = (SurveyItemLabel)si;
						sSurvey += string.Format (SURVEY_LABEL, label.Label);
						break;

					case SurveyItemType.RadioButtonGroup:
						SurveyItemRadioButtonGroup rbg = (SurveyItemRadioButtonGroup)si;
						sSurvey += string.Format (SURVEY_LABEL, rbg.Label);

						foreach (SurveyItemRadioButton item in rbg.RadioButtons)
							sSurvey += string.Format (SURVEY_RADIO_BTN,
													  item.Label,
													  item.IsChecked ? "checked" : "");
						break;

					case SurveyItemType.TextArea:
						SurveyItemTextArea tba = (SurveyItemTextArea)si;
						// Free-text answers are HTML-encoded before insertion.
						sSurvey += string.Format (SURVEY_LABEL_AND_DATA,
												  tba.Label,
												  System.Net.WebUtility.HtmlEncode (tba.Value));
						break;

					case SurveyItemType.TextBox:
						SurveyItemTextBox tbx = (SurveyItemTextBox)si;
						sSurvey += string.Format (SURVEY_LABEL_AND_DATA,
												  tbx.Label,
												  System.Net.WebUtility.HtmlEncode (tbx.Value));
						break;

					case SurveyItemType.VisitorEmailAddress:
						SurveyItemVisitorEmailAddress vea = (SurveyItemVisitorEmailAddress)si;

						string sLabel;
						// The " (Send Transcript)" suffix is added only in a pre-chat survey whose
						// email item has SendEmailTranscript set.
						if (SurveyType.PreChat == survey.Type)
							sLabel = vea.SendEmailTranscript ? vea.Label + " (Send Transcript)" : vea.Label;
						else
							sLabel = vea.Label;

						sSurvey += string.Format (SURVEY_LABEL_AND_DATA,
												  sLabel,
												  System.Net.WebUtility.HtmlEncode (vea.Value));
						break;

					case SurveyItemType.VisitorName:
						SurveyItemVisitorName vn = (SurveyItemVisitorName)si;
						sSurvey += string.Format (SURVEY_LABEL_AND_DATA,
												  vn.Label,
												  System.Net.WebUtility.HtmlEncode (vn.Value));
						break;
				}
			}

			return sSurvey;
		}

		/// <summary>
		/// PlainText has no null check, so survey must not be null. It emits no heading and skips
		/// unlisted item types, as Html does.
		/// </summary>
		public static string PlainText (Survey survey)
		{
			StringBuilder sbSurvey = new StringBuilder ();

			foreach (SurveyItemBase si in survey.SurveyItems)
			{
				switch (si.Type)
				{
					case SurveyItemType.CheckBox:
						SurveyItemIndividualCheckBox c = (SurveyItemIndividualCheckBox)si;
						sbSurvey.Append (string.Format ("{0} - {1}\r\n\r\n", c.Label, c.IsChecked ? "Checked" : "Unchecked"));
						break;

					case SurveyItemType.CheckBoxGroup:
						SurveyItemCheckBoxGroup cbg = (SurveyItemCheckBoxGroup)si;
						// Group members are indented three spaces under the group label, and a
						// blank line follows the group.
						sbSurvey.Append (string.Format ("{0} (Check Boxes)\r\n", cbg.Label));

						foreach (SurveyItemGroupCheckBox item in cbg.CheckBoxes)
							sbSurvey.Append (string.Format ("   {0} - {1}\r\n", item.Label, item.IsChecked ? "Checked" : "Unchecked"));

						sbSurvey.Append ("\r\n");
						break;

					case SurveyItemType.Label:
						SurveyItemLabel label = (SurveyItemLabel)si;
						sbSurvey.Append (string.Format ("{0}\r\n\r\n", label.Label));
						break;

					case SurveyItemType.RadioButtonGroup:
						SurveyItemRadioButtonGroup rbg = (SurveyItemRadioButtonGroup)si;
						sbSurvey.Append (string.Format ("{0} (Radio Buttons)\r\n", rbg.Label));

						foreach (SurveyItemRadioButton item in rbg.RadioButtons)
							sbSurvey.Append (string.Format ("   {0} - {1}\r\n", item.Label, item.IsChecked ? "Checked" : "Unchecked"));

						sbSurvey.Append ("\r\n");
						break;

					case SurveyItemType.TextArea:
						SurveyItemTextArea tba = (SurveyItemTextArea)si;
						sbSurvey.Append (string.Format ("{0}\r\n{1}\r\n\r\n", tba.Label, tba.Value));
						break;

					case SurveyItemType.TextBox:
						SurveyItemTextBox tbx = (SurveyItemTextBox)si;
						sbSurvey.Append (string.Format ("{0}\r\n{1}\r\n\r\n", tbx.Label, tbx.Value));
						break;

					case SurveyItemType.VisitorEmailAddress:
						SurveyItemVisitorEmailAddress vea = (SurveyItemVisitorEmailAddress)si;

						// The label turns plural when the value contains ';', so a value holding
						// two addresses separated by ';' prints "Visitor's email addresses:".
						// Value must not be null, because IndexOf is called on it.
						sbSurvey.Append (string.Format ("Visitor's email address{0}:\r\n{1}\r\n\r\n",
														(vea.Value.IndexOf (';') == -1) ? "" : "es",
														vea.Value));
						break;

					case SurveyItemType.VisitorName:
						SurveyItemVisitorName vn = (SurveyItemVisitorName)si;
						sbSurvey.Append (string.Format ("Visitor's name: {0}\r\n\r\n", vn.Value));
						break;
				}
			}

			// Each item ends in a blank line. Trimming the trailing CR and LF removes the last
			// one, and an empty item list yields an empty string.
			return sbSurvey.ToString ().TrimEnd ('\r', '\n');
		}
	}
}
