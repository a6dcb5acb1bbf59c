/*
 * Handles the custom drawing, row colouring and row filtering for the visitor grid and the two
 * chat grids on the main form, plus a timer that feeds queued server data into processing. The
 * grid raises OnCustomDraw for each cell, and it hands off to one per-grid method that puts an
 * icon at the cell's top-left and rewrites the display text. OnCustomRowStyle picks a colour
 * scheme from the row's session state and its waiting seconds, and OnCustomRowFilter decides which
 * rows each chat grid shows from the tree selection or the logged-in operator. Rows in both chat
 * grids are BindableGuiChatOrRequest objects, and exactly one of their Request or Chat members is
 * used depending on state.
 */
using FenvaLio.SightMax.OperatorGUIv3.BindableObjects;
using System;
using System.Diagnostics;

using System.Drawing;
using System.Windows.Forms;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Visitor;
using FenvaLio.SightMax.OperatorGUIv3.Chat;
using System.Xml.Serialization;
using Telerik.WinControls.UI;
using System.Media;
using FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;


using DevExpress.XtraEditors.Controls;

using ST = System.Threading;

using sysTask = System.Threading.Tasks;
using System.Runtime.Remoting.Messaging;

using FenvaLio.SightMax.OperatorGUIv3.Utility;
using FenvaLio.SightMax.Chat;
using FenvaLio.SightMax.OperatorGUIv3.Website;
using FenvaLio.SightMax.OperatorGUIv3.Data;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System.ServiceModel;
using DevExpress.Utils.Menu;
using FenvaLio.SightMax.Agent.Operator;
using FenvaLio.SightMax.OperatorGUIv3.Chat.Visitor;

using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using DevExpress.XtraBars.Ribbon;
using DevExpress.Utils;

namespace FenvaLio.SightMax.OperatorGUIv3
{
    /// <summary>
    /// Main Form - The MainForm manages 
    /// the frame work the all the controls 
    /// this includes the treeview,
    /// </summary>
    public partial class MainForm : RibbonForm
    {
        #region Event Handlers

        /// <summary>
        /// Reports whether the given chat or chat request belongs to the session attached to the
        /// currently selected visitor row. If the object is a GuiChatRequest it is compared with
        /// the session's ChatRequest. If it is a GuiChat it is compared with the session's Chat.
        /// Any other object, including null, returns false.
        /// </summary>
        private bool IsViewingThisChatOrRequest(object chatOrRequest)
        {
            GuiChat chat = chatOrRequest as GuiChat;
            GuiChatRequest request = chatOrRequest as GuiChatRequest;

            // The selected row's Tag is expected to hold a GuiVisitorAgentSession, which is the
            // same tag convention the Host Name column uses when it draws.
            var agentSession = SelectedXDataRow.Tag as GuiVisitorAgentSession;
            if (request != null) 
                return (agentSession.ChatRequest == request);

            if (chat != null) 
                return (chat == agentSession.Chat);

            return false;
        }

        /// <summary>
        /// Sends the cell-draw event to the drawing method for the grid that raised it. Senders
        /// other than the three known views are ignored, so a newly added grid that shares this
        /// handler needs its own branch here.
        /// </summary>
        private void OnCustomDraw(object sender, RowCellCustomDrawEventArgs e)
        {
            if (sender == m_VisitorGridView)
            {
                CustomDrawVisitorGrid(e);
                return;
            }

            if (sender == m_myChatsGV)
            {
                CustomDrawMyChatGrid(e);
                return;
            }

            if (sender == m_filteredChatsGV)
            {
                CustomDrawFilterdChatsGrid(e);
                return;
            }
        }

        /// <summary>
        /// Fills the site, queue, state and name cells of the filtered chats grid from the row's
        /// chat or request. A request is checked before a chat in every column, and each matched
        /// column returns at once. Any exception is written to the trace and the cell falls back to
        /// default drawing.
        /// </summary>
        private void CustomDrawFilterdChatsGrid(RowCellCustomDrawEventArgs e)
        {
            try
            {
                // Negative handles are not data rows, for example group rows, so there is no bound
                // object to read.
                if (e.RowHandle < 0)
                {
                    return;
                }

                BindableGuiChatOrRequest bObject = m_filteredChatsGV.GetRow(e.RowHandle) as BindableGuiChatOrRequest;

                if (bObject == null) return;

                if (e.Column == m_filterdGVColSite)
                {
                    if (bObject.Request != null)
                    {
                        // The site shown is the ancestor of the call queue's tree node found by
                        // GetParentByDepth with the node's Level minus one.
                        RadTreeNode endparent = (bObject.Request.CallQueue.Node.GetParentByDepth(bObject.Request.CallQueue.Node.Level - 1));
                        e.DisplayText = endparent.Text;
                        return;
                    }

                    if (bObject.Chat != null)
                    {
                        RadTreeNode endparent = (bObject.Chat.CallQueue.Node.GetParentByDepth(bObject.Chat.CallQueue.Node.Level - 1));
                        e.DisplayText = endparent.Text;
                        return;
                    }

                    return;
                }

                if (e.Column == m_filteredGVColQueue)
                {
                    if (bObject.Request != null)
                    {
                        RadTreeNode endparent = bObject.Request.CallQueue.Node;
                        e.DisplayText = endparent.Text;
                        return;
                    }

                    if (bObject.Chat != null)
                    {
                        RadTreeNode endparent = bObject.Chat.CallQueue.Node;
                        e.DisplayText = endparent.Text;
                        return;
                    }

                    return;
                }

                if (e.Column == m_filteredGVColChatState)
                {
                    // The state is shown as the enum name of the row's GenericSessionState, for
                    // the same column and for both requests and chats.
                    e.DisplayText = bObject.State.ToString();
                    return;
                }

                if (e.Column == m_filteredGVColName)
                {
                    if (bObject.Request != null)
                    {
                        // Requests always get image 9. The two leading tabs push the text to the
                        // right of the icon drawn at the cell's top-left corner.
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[9], e.Bounds);
                        e.DisplayText = "\t\t" + bObject.Request.SharedData.Name;
                        return;
                    }

                    if (bObject.Chat != null)
                    {
                        // Chat icon is chosen by state: Ended gives 12, Transfer gives 11, and any
                        // other state keeps 10. For example, a chat in Transfer state draws image
                        // 11 and then its FullyFormattedName.
                        int imageIndex = 10;
                        if (bObject.State == GenericSessionState.Ended)
                        {
                            imageIndex = 12;
                        }
                        else if (bObject.State == GenericSessionState.Transfer)
                        {
                            imageIndex = 11;
                        }
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[imageIndex], e.Bounds);
                        e.DisplayText = "\t\t" + bObject.Chat.FullyFormattedName;
                    }
                    return;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Does the same cell filling as the filtered chats grid, but for the columns of the my
        /// chats grid. Here the column checks are not followed by a return, except the name column.
        /// That only works because each column field is a distinct object, so only one branch can
        /// match.
        /// </summary>
        private void CustomDrawMyChatGrid(RowCellCustomDrawEventArgs e)
        {
            try
            {
                if (e.RowHandle < 0)
                {
                    return;
                }

                BindableGuiChatOrRequest bObject = m_myChatsGV.GetRow(e.RowHandle) as BindableGuiChatOrRequest;

                if (bObject == null) return;

                if (e.Column == m_myChatGVSiteCol)
                {
                    if (bObject.Request != null)
                    {
                        RadTreeNode endparent = (bObject.Request.CallQueue.Node.GetParentByDepth(bObject.Request.CallQueue.Node.Level - 1));
                        e.DisplayText = endparent.Text;
                    }
                    else if (bObject.Chat != null)
                    {
                        RadTreeNode endparent = (bObject.Chat.CallQueue.Node.GetParentByDepth(bObject.Chat.CallQueue.Node.Level - 1));
                        e.DisplayText = endparent.Text;
                    }
                }

                if (e.Column == m_myChatGVQueueCol)
                {
                    if (bObject.Request != null)
                    {
                        RadTreeNode endparent = bObject.Request.CallQueue.Node;
                        e.DisplayText = endparent.Text;
                    }
                    else if (bObject.Chat != null)
                    {
                        RadTreeNode endparent = bObject.Chat.CallQueue.Node;
                        e.DisplayText = endparent.Text;
                    }
                }

                // Both branches write the same state text. A row with neither a request nor a chat
                // leaves the cell unchanged.
                if (e.Column == m_myChatGVStateCol)
                {
                    if (bObject.Request != null)
                    {
                        e.DisplayText = bObject.State.ToString();
                    }
                    else if (bObject.Chat != null)
                    {
                        e.DisplayText = bObject.State.ToString();
                    }
                }

                if (e.Column == m_myChatsGVNameCol)
                {
                    if (bObject.Request != null)
                    {
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[9], e.Bounds);
                        e.DisplayText = "\t\t" + bObject.Request.SharedData.Name;
                    }
                    else if (bObject.Chat != null)
                    {
                        // Same icon rule as the filtered grid: 10 for a chat, 12 when Ended, 11
                        // when in Transfer.
                        int imageIndex = 10;
                        if (bObject.State == GenericSessionState.Ended)
                        {
                            imageIndex = 12;
                        }
                        else if (bObject.State == GenericSessionState.Transfer)
                        {
                            imageIndex = 11;
                        }
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[imageIndex], e.Bounds);
                        e.DisplayText = "\t\t" + bObject.Chat.FullyFormattedName;
                    }
                    return;
                }
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Decorates visitor grid cells by matching the column Caption text, not a column field.
        /// Renaming a caption stops its decoration without any error. For several columns, a known
        /// text prefix in the cell value becomes an icon and is stripped from the displayed text. A
        /// null cell value throws on ToString and is caught and traced, leaving default drawing.
        /// </summary>
        private void CustomDrawVisitorGrid(RowCellCustomDrawEventArgs e)
        {
            if (e.RowHandle < 0)
            {
                return;
            }

            try
            {
                if (e.Column.Caption == "Browser")
                {
                    // GetBrowserImage maps the browser text to an image index. A value of -1 means
                    // no match, and the original text is then left showing.
                    var imageIndex = Data.Helpers.GetBrowserImage(e.CellValue.ToString());
                    if (imageIndex > -1)
                    {
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[imageIndex], e.Bounds);
                        // The icon replaces the text entirely, so the display text is emptied
                        // rather than padded.
                        e.DisplayText = "";
                    }
                }
                else if (e.Column.Caption == "Site")
                {
                    // The prefix "Referred: " is 10 characters long, so Substring(10) removes
                    // exactly the prefix. For example, "Referred: site" is shown as two tabs
                    // followed by "site".
                    if (e.CellValue.ToString().StartsWith("Referred: "))
                    {
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[56], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(10);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else
                    {
                        // Sites that were not referred get no icon. They are still padded so their
                        // text lines up with the referred rows.
                        string txt = e.CellValue.ToString();
                        e.DisplayText = "\t\t" + txt;
                    }
                }
                else if (e.Column.Caption == "Chat")
                {

                    // Each chat prefix is paired with the length it strips: "In Chat: " is 9,
                    // "Ended Chat: " is 12, "Chat Request: " is 14 and "Transfer Request: " is 18.
                    // A value matching none of them keeps its default text and gets no padding.
                    if (e.CellValue.ToString().StartsWith("In Chat: "))
                    {
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[10], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(9);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else if (e.CellValue.ToString().StartsWith("Ended Chat: "))
                    {
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[12], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(12);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else if (e.CellValue.ToString().StartsWith("Chat Request: "))
                    {
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[9], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(14);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else if (e.CellValue.ToString().StartsWith("Transfer Request: "))
                    {
                        e.Graphics.DrawImageUnscaled(m_16x16Images.Images[11], e.Bounds);
                        string txt = e.CellValue.ToString()
                            .Substring(18); // don't return the space character
                        e.DisplayText = "\t\t" + txt;
                    }
                }
                else if (e.Column.Caption == "Host Name")
                {
                    // Unlike the other columns, the Host Name column needs the session behind the
                    // row. It takes it from the Tag of the row's XDataRow in order to choose
                    // between two invite icons.
                    XDataRow row = m_VisitorGridView.GetDataRow(e.RowHandle) as XDataRow;
                    GuiVisitorAgentSession agentSession = row.Tag as GuiVisitorAgentSession;

                    // The prefixes are tested in order and the first match wins. The Substring
                    // offsets 10, 11, 11, 8 and 5 are fixed counts that must equal the lengths of
                    // S_sInviting, S_sInviteDeclined, S_sInviteAccepted, S_sInviteBanned and
                    // S_sRule. Changing a constant without changing its offset shows a cut or
                    // leftover prefix.
                    if (e.CellValue.ToString().StartsWith(S_sInviting))
                    {
                        // A text invite draws image 39 and any other invite draws image 28. Both
                        // come from m_16ImageCollection, not from the m_16x16Images list used by
                        // the other columns.
                        if (agentSession.SharedData.LastInviteIsTextInvite)
                        {
                            e.Graphics.DrawImageUnscaled(m_16ImageCollection.Images[39], e.Bounds);
                        }
                        else
                        {
                            e.Graphics.DrawImageUnscaled(m_16ImageCollection.Images[28], e.Bounds);
                        }
                        string txt = e.CellValue.ToString().Substring(10);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else if (e.CellValue.ToString().StartsWith(S_sInviteDeclined))
                    {
                        e.Graphics.DrawImageUnscaled(m_16ImageCollection.Images[29], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(11);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else if (e.CellValue.ToString().StartsWith(S_sInviteAccepted))
                    {
                        e.Graphics.DrawImageUnscaled(m_16ImageCollection.Images[30], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(11);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else if (e.CellValue.ToString().StartsWith(S_sInviteBanned))
                    {
                        e.Graphics.DrawImageUnscaled(m_16ImageCollection.Images[27], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(8);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else if (e.CellValue.ToString().StartsWith(S_sRule))
                    {
                        e.Graphics.DrawImageUnscaled(m_16ImageCollection.Images[46], e.Bounds);
                        string txt = e.CellValue.ToString().Substring(5);
                        e.DisplayText = "\t\t" + txt;
                    }
                    else
                    {
                        // Host names with no known prefix are padded anyway, so all Host Name
                        // cells line up with the ones that have icons.
                        string txt = e.CellValue.ToString();
                        e.DisplayText = "\t\t" + txt;
                    }
                    return;
                }

            }
            catch (System.Exception ex)
            {
                Trace.WriteLine(ex.Message + "\r\n" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// For the two chat grids, when rows are grouped by the State field, shows the group
        /// value's ChatState enum name as the group text and marks the event handled. Other views
        /// and other group columns keep their default group text.
        /// </summary>
        private void OnCustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;

            if (view == m_filteredChatsGV || view == m_myChatsGV)
            {
                GridGroupRowInfo groupInfo = e.Info as GridGroupRowInfo;

                if (groupInfo.Column != null && groupInfo.Column.FieldName == "State" && e.RowHandle > 0)
                {
                    // The group value is cast directly to ChatState, so this relies on the State
                    // field of the bound objects holding a value that can be unboxed as ChatState.
                    ChatState ia = (ChatState)view.GetGroupRowValue(e.RowHandle);
                    groupInfo.GroupText = ia.ToString();
                    e.Handled = true;
                }
            }
        }

        private void toolTipController1_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.Info != null)
            {
                // The padding removed here is the leading tab pair that the draw handlers add to
                // cell text.
                e.Info.Text = e.Info.Text.Trim(); // we need this since we need padding into the text.
            }
        }

        /// <summary>
        /// no formating to apply - 
        /// this may not be usefull to default to the manual formating mode
        /// </summary>
        private void ApplyNoFormating(GridView view, RowStyleEventArgs e)
        {
            // Focus is shown by changing the view-wide FocusedRow and HideSelectionRow appearances
            // rather than the row's own appearance. HideSelectionRow covers the focused row while
            // the grid does not have input focus. These settings stay on the view until the next
            // focused row's style event changes them.
            if (e.RowHandle == view.FocusedRowHandle && e.Appearance.BackColor != Color.Blue)
            {
                view.Appearance.FocusedRow.BackColor = Color.Blue;
                view.Appearance.FocusedRow.ForeColor = Color.White;
                view.Appearance.HideSelectionRow.BackColor = Color.Blue;
                view.Appearance.HideSelectionRow.ForeColor = Color.White;
                return;
            }

            // Non-focused rows, and a focused row whose own back colour is already blue, are reset
            // to black on white.
            if (e.Appearance.BackColor != Color.White)
            {
                e.Appearance.BackColor = Color.White;
                e.Appearance.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// ended chat - grey coloring 
        /// </summary>
        private void ApplyEndedChatFormatting(GridView view, RowStyleEventArgs e, BindableGuiChatOrRequest bObject)
        {
            // Ended chats use a darker grey for the focused row, through the view-wide
            // appearances, and a lighter grey background with the same dark text for the other
            // rows.
            if (e.RowHandle == view.FocusedRowHandle)
            {
                view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#ababab");
                view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#303030");

                view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#ababab");
                view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#303030");
            }
            else
            {
                e.Appearance.BackColor = ColorTranslator.FromHtml("#e2e2e2");
                e.Appearance.ForeColor = ColorTranslator.FromHtml("#303030");
            }
        }

        private void ApplyTranferFormatting(GridView view, RowStyleEventArgs e, BindableGuiChatOrRequest bObject)
        {
            // Transfers use a strong blue with white text when focused and a pale blue with black
            // text otherwise. The early return keeps the focused row's own appearance untouched.
            if (e.RowHandle == view.FocusedRowHandle)
            {
                view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#0000f0");
                view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#ffffff");

                view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#0000f0");
                view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#ffffff");
                return;
            }
            e.Appearance.BackColor = ColorTranslator.FromHtml("#9999ff");
            e.Appearance.ForeColor = ColorTranslator.FromHtml("#000000");
        }

        /// <summary>
        /// all active chat are under one type of timing
        /// </summary>
        private void ApplyActiveChatFormatting(GridView view, RowStyleEventArgs e, int seconds, BindableGuiChatOrRequest bObject)
        {
            // The colour band is chosen by comparing the row's seconds against two settings. Below
            // PriorityChatMedium the row is green, below PriorityChatHigh it is blue, and at or
            // above PriorityChatHigh it is magenta. For example, with Medium at 60 and High at
            // 120, a chat at 90 seconds falls in the blue band and one at 120 falls in the magenta
            // band. The bands only make sense when Medium is no greater than High.
            if (seconds < mySettings.PriorityChatMedium)
            {
                if (e.RowHandle == view.FocusedRowHandle)
                {
                    view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#00aa00");
                    view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#ffffff");

                    view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#00aa00");
                    view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#ffffff");
                    return;
                }
                e.Appearance.BackColor = ColorTranslator.FromHtml("#99dd99");
                e.Appearance.ForeColor = ColorTranslator.FromHtml("#000000");
            }
            else if (seconds < mySettings.PriorityChatHigh)
            {
                if (e.RowHandle == view.FocusedRowHandle)
                {
                    view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#0088ee");
                    view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#ffffff");

                    view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#0088ee");
                    view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#ffffff");
                    return;
                }
                e.Appearance.BackColor = ColorTranslator.FromHtml("#99cff8");
                e.Appearance.ForeColor = ColorTranslator.FromHtml("#000000");
            }
            else
            {
                if (e.RowHandle == view.FocusedRowHandle)
                {
                    view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#ff00ff");
                    view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#ffffff");

                    view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#ff00ff");
                    view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#ffffff");
                    return;
                }
                e.Appearance.BackColor = ColorTranslator.FromHtml("#ff99ff");
                e.Appearance.ForeColor = ColorTranslator.FromHtml("#000000");
            }
        }

        /// <summary>
        /// request coloring by how long the request has been waiting
        /// </summary>
        private void ApplyRequestFormatting(GridView view, RowStyleEventArgs e, int seconds, BindableGuiChatOrRequest bObject)
        {
            // Requests use the same two-threshold banding with PriorityRequestMedium and
            // PriorityRequestHigh, going from yellow to orange to red as the wait grows. In each
            // band the focused row is coloured through the view-wide appearances and the other
            // rows through the event's own appearance.
            if (seconds < mySettings.PriorityRequestMedium)
            {
                if (e.RowHandle == view.FocusedRowHandle)
                {
                    view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#ffde32");
                    view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#dc0303");

                    view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#ffde32");
                    view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#dc0303");
                    return;
                }
                e.Appearance.BackColor = ColorTranslator.FromHtml("#ffee98");
                e.Appearance.ForeColor = ColorTranslator.FromHtml("#dc0303");
            }
            else if (seconds < mySettings.PriorityRequestHigh)
            {
                if (e.RowHandle == view.FocusedRowHandle)
                {
                    view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#ff9600");
                    view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#ffffff");

                    view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#ff9600");
                    view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#ffffff");
                    return;
                }
                e.Appearance.BackColor = ColorTranslator.FromHtml("#ffca7f");
                e.Appearance.ForeColor = ColorTranslator.FromHtml("#000000");
            }
            else
            {
                // greater than the default
                if (e.RowHandle == view.FocusedRowHandle)
                {
                    view.Appearance.FocusedRow.BackColor = ColorTranslator.FromHtml("#ff0000");
                    view.Appearance.FocusedRow.ForeColor = ColorTranslator.FromHtml("#ffffff");

                    view.Appearance.HideSelectionRow.BackColor = ColorTranslator.FromHtml("#ff0000");
                    view.Appearance.HideSelectionRow.ForeColor = ColorTranslator.FromHtml("#ffffff");
                    return;
                }
                e.Appearance.BackColor = ColorTranslator.FromHtml("#f89f9f");
                e.Appearance.ForeColor = ColorTranslator.FromHtml("#000000");
            }
        }

        /// <summary>
        /// Sets each data row's colours from the state of its bound chat or request, for any
        /// GridView sharing this handler. Requests and active chats pass their Seconds so the
        /// colour follows how long they have waited. Transfer, Ended and None each have a fixed
        /// scheme, and any other state leaves the row's appearance unchanged.
        /// </summary>
        private void OnCustomRowStyle(object sender, RowStyleEventArgs e)
        {
            if (e.RowHandle < 0)
            {
                return;
            }

            GridView view = sender as GridView;
            BindableGuiChatOrRequest bObject = view.GetRow(e.RowHandle) as BindableGuiChatOrRequest;

            // Rows not bound to a BindableGuiChatOrRequest get no styling at all.
            if (bObject == null) return; // filterd chat view 

            else if (bObject.State == GenericSessionState.Request)
            {
                ApplyRequestFormatting(view, e, bObject.Seconds, bObject);
            }
            else if (bObject.State == GenericSessionState.Active) // active 
            {
                ApplyActiveChatFormatting(view, e, bObject.Seconds, bObject);
            }
            else if (bObject.State == GenericSessionState.Transfer) // transfer -- indigo
            {
                ApplyTranferFormatting(view, e, bObject);
            }
            else if (bObject.State == GenericSessionState.Ended) // ended
            {
                ApplyEndedChatFormatting(view, e, bObject);
            }
            else if (bObject.State == GenericSessionState.None) // static - use manual mode - no colors
            {
                ApplyNoFormating(view, e);
            }
        }

        /// <summary>
        /// Decides row visibility for both chat grids and then sets Handled, so the grid uses
        /// e.Visible instead of its own filter. The filtered grid follows the node selected in the
        /// chats tree, and the my chats grid follows the logged-in operator. If an exception is
        /// thrown the row is traced and shown.
        /// </summary>
        private void OnCustomRowFilter(object sender, RowFilterEventArgs e)
        {
            // Both grids look up the row in m_myChatList by its list-source index, so this handler
            // relies on each grid's data source lining up with that list row for row.
            BindableGuiChatOrRequest bObject = m_myChatList[e.ListSourceRow];

            if (bObject == null) return;

            try
            {
                if (sender == m_filteredChatsGV)
                {
                    if (bObject.State == GenericSessionState.Request) //  request
                    {
                        // With no node selected in the tree, and for rows in state None, e.Visible
                        // is not assigned and keeps the value it arrived with.
                        if (m_tvChats.SelectedNode != null)
                        {
                            RadTreeNode node = m_tvChats.SelectedNode;

                            // The selected node's Tag decides the scope of the filter. A website
                            // shows requests whose queue belongs to it, a queue shows requests in
                            // that exact queue, and an operator agent shows requests in queues it
                            // has permission for. Any other tag shows every request.
                            GuiCallQueue queue = node.Tag as GuiCallQueue;
                            GuiWebsite website = node.Tag as GuiWebsite;
                            var agent = node.Tag as GuiOperatorAgent;

                            if (website != null)
                            {
                                if (website == bObject.Request.CallQueue.Website)
                                {
                                    e.Visible = true; // if same id display
                                }
                                else
                                {
                                    e.Visible = false;
                                }
                            }
                            else if (queue != null)
                            {
                                if (queue == bObject.Request.CallQueue)
                                {
                                    e.Visible = true; // if same id display
                                }
                                else
                                {
                                    e.Visible = false;
                                }
                            }
                            else if (agent != null)
                            {
                                if (agent.HasCallQueuePermissions(bObject.Request.CallQueue))
                                {
                                    e.Visible = true; // if same id display
                                }
                                else
                                {
                                    e.Visible = false;
                                }
                            }
                            else
                            {
                                // A selected node whose Tag is none of the three known types, such
                                // as a grouping node, does not narrow the list.
                                e.Visible = true;
                            }
                        }
                    }
                    else if (bObject.State != GenericSessionState.None)
                    {
                        // Chats in Active, Ended, Transfer or any other state except None are
                        // scoped like requests, through the chat's call queue. The one difference
                        // is that a selected operator agent shows only chats that agent is
                        // participating in.
                        if (m_tvChats.SelectedNode != null)
                        {
                            RadTreeNode node = m_tvChats.SelectedNode;

                            GuiCallQueue queue = node.Tag as GuiCallQueue;
                            GuiWebsite website = node.Tag as GuiWebsite;
                            GuiOperatorAgent agent = node.Tag as GuiOperatorAgent;

                            if (website != null)
                            {
                                if (website == bObject.Chat.CallQueue.Website)
                                {
                                    e.Visible = true; // if same id display
                                }
                                else
                                {
                                    e.Visible = false;
                                }
                            }
                            else if (queue != null)
                            {
                                if (queue == bObject.Chat.CallQueue)
                                {
                                    e.Visible = true; // if same id display
                                }
                                else
                                {
                                    e.Visible = false;
                                }
                            }
                            else if (agent != null)
                            {

                                if (bObject.Chat.IsParticipating(agent))
                                {
                                    e.Visible = true; // if same id display
                                }
                                else
                                {
                                    e.Visible = false;
                                }
                            }
                            else
                            {
                                e.Visible = true;
                            }
                        }
                    }
                }

                // My chats shows a request only if the logged-in operator may serve its queue. It
                // shows an active chat only if that operator is in it, an ended chat only if
                // DidIParticipate is true, and a transfer only if the operator is its initiator or
                // recipient. Any other state, including None, is hidden.
                if (sender == m_myChatsGV)
                {
                    if (bObject.State == GenericSessionState.Request) //  request
                    {
                        if (m_GuiData.LoggedInOperator.HasCallQueuePermissions(bObject.Request.CallQueue))
                        {
                            e.Visible = true; // if same id display
                        }
                        else
                        {
                            e.Visible = false;
                        }
                    }

                    else if (bObject.State == GenericSessionState.Active)
                    {
                        if (bObject.Chat.IsParticipating(m_GuiData.LoggedInOperator))
                        {
                            e.Visible = true;
                        }
                        else
                        {
                            e.Visible = false;
                        }
                    }
                    else if (bObject.State == GenericSessionState.Ended)
                    {
                        if (bObject.Chat.DidIParticipate)
                        {
                            e.Visible = true;
                        }
                        else
                        {
                            e.Visible = false;
                        }
                    }

                    else if (bObject.State == GenericSessionState.Transfer)
                    {
                        if (bObject.Chat.TransferInitiator == m_GuiData.LoggedInOperator
                            || bObject.Chat.TransferRecipient == m_GuiData.LoggedInOperator)
                        {
                            e.Visible = true;
                        }
                        else
                        {
                            e.Visible = false;
                        }
                    }
                    else
                    {
                        e.Visible = false;
                    }

                }
            }
            catch (System.Exception ex)
            {
                TraceGui(ex.ToString());
                // Showing the row on failure keeps a row that causes an exception from
                // disappearing from the grid.
                e.Visible = true;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Timer tick that takes at most one SyncDataSpool per tick from m_syncSpoolQueue, in
        /// first-in first-out order, and hands it to ProcessNewDataFromServerV2. A backlog
        /// therefore drains at one spool per interval.
        /// </summary>
        private void OnSpoolTimer(object sender, EventArgs e)
        {
            if (m_syncSpoolQueue.Count > 0)
            {
                // pull the thing out and spool it up
                FenvaLio.SightMax.Agent.Operator.SyncDataSpool spool = m_syncSpoolQueue.Dequeue();
                // The second argument is passed as null because the call here comes from the timer
                // and not from another caller.
                ProcessNewDataFromServerV2(spool, null);
            }
        }

        #endregion
    }
}
