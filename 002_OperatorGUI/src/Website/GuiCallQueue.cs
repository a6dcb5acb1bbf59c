/*
 * Pairs a call queue's shared data with its owning website, an optional tree node and a flag that
 * callers read and set; the constructor leaves the node null and the flag false.
 */
using System.Windows.Forms;
using FenvaLio.SightMax.Chat.Visitor;
namespace FenvaLio.SightMax.OperatorGUIv3.Website
{
    public class GuiCallQueue
    {
        private CallQueueSharedData m_SharedData;
        private GuiWebsite m_ParentWebsite;
        /// <summary>
        /// Stays null until a caller assigns it through Node.
        /// </summary>
        private Telerik.WinControls.UI.RadTreeNode m_Node;
        /// <summary>
        /// Only changed through BeenSentOnce; nothing in this class sets it after construction.
        /// </summary>
        private bool m_BeenSentOnce;

        // Creates a CallQueue.
        internal GuiCallQueue(CallQueueSharedData data, GuiWebsite ws)
		{
            m_SharedData       = data;
            m_ParentWebsite    = ws;
            m_Node             = null;
            m_BeenSentOnce     = false;
		}

        internal bool BeenSentOnce
        {
            get { return m_BeenSentOnce; }
            set { m_BeenSentOnce = value; }
        }

        internal Telerik.WinControls.UI.RadTreeNode Node
        {
            get { return m_Node; }
            set { m_Node = value; }
        }

        internal CallQueueSharedData SharedData
        {
            get { return m_SharedData; }
            set { m_SharedData = value; }
        }

        /// <summary>
        /// Read-only, so the owning website stays fixed after construction.
        /// </summary>
        internal GuiWebsite Website
        {
            get { return m_ParentWebsite; }
        }
    }
}
