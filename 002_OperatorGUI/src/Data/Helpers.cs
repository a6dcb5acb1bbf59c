namespace FenvaLio.SightMax.OperatorGUIv3.Data
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;
    using Telerik.WinControls.UI;

    using Website = FenvaLio.SightMax.OperatorGUIv3.Website;
    using Operator = FenvaLio.SightMax.OperatorGUIv3.Agent.Operator;
    using Chat = FenvaLio.SightMax.OperatorGUIv3.Chat;

	/// <summary>
	/// Helper routines for browser controls and tree view nodes.
	/// </summary>
	internal class Helpers
	{
		/// <summary>
		/// Clears contents of the specified browser and resets style sheets on the browser
		/// </summary>
		/// <param name="browser">The browser on which contents are to be cleared</param>
		/// <param name="CssURL">The URL of the CSS file to be set on the browser</param>
		/// <returns>The document object of the cleared browser.</returns>
		public static HtmlDocument ClearBrowserAndSetStyles(System.Windows.Forms.WebBrowser browser, string CssURL)
		{
			HtmlDocument doc = null;
			// ClearBrowser returns null when there is no document. Styles are then skipped and
			// null is returned.
			doc = ClearBrowser(browser);
			SetStylesOnBrowserControl( doc, CssURL );
			return doc;
		}

		/// <summary>
		/// Clears contents of the specified browser
		/// </summary>
		/// <param name="browser">The browser on which contents are to be cleared</param>
		/// <returns>The document object of the cleared browser.</returns>
		public static HtmlDocument ClearBrowser(System.Windows.Forms.WebBrowser browser)
		{
			HtmlDocument doc = null;
			try
			{
				// Any failure here, such as a null browser, is traced and the method returns
				// whatever doc holds, possibly null.
				doc = browser.Document;
				if( null != doc )
				{
					// Failures while emptying body or head, such as a missing head element, are
					// ignored, and the document is still returned.
					try
					{
                        browser.Document.Body.InnerHtml = "";
                        browser.Document.GetElementsByTagName( "head" )[0].InnerHtml = "";
					}
					catch  
					{ }
				}
			}
			catch(Exception exp)
			{
				System.Diagnostics.Trace.WriteLine( exp.ToString() );
			}
			return doc;
		}

		public static void SetStylesOnBrowserControl(HtmlDocument doc, string CssURL)
		{
			if( null == doc )
			{
				return;
			}

            HtmlElementCollection docElems = doc.GetElementsByTagName("link");
			if( null != docElems && docElems.Count > 0 )
			{
				// Only the first link element is looked at. If its type is not exactly "text/css",
				// nothing changes and no new link is added.
				if( "text/css" == docElems[0].GetAttribute("type") )
				{
					docElems[0].SetAttribute( "href", CssURL );
				}
			}
			else
			{
                HtmlElement link = doc.CreateElement( "link" );
				link.SetAttribute( "rel", "stylesheet" ) ;
				link.SetAttribute( "type", "text/css" );
				link.SetAttribute( "href", CssURL );

				// Insert the link tag into the head tag - otherwise it doesn't appear 
				// in the resulting document!
                docElems = doc.GetElementsByTagName( "head" );
				// Requires the document to have a head element; without one this indexer throws.
				docElems[0].AppendChild(link);
			}
		}

		/// <summary>
		/// This converts the browser type name into an index to the tree view's image list
		/// so that appropriate icons are displayed for different browsers
		/// </summary>
		/// <param name="sBrowserType">The browser type name</param>
		/// <returns>The image list's index that is applied to the tree view node, or -1 if unknown</returns>
		internal static int GetBrowserImage(string sBrowserType)
		{
			// try to match the various browsers - defaulting to -1 
			// if we can't find a match
			int nImage;
			// Matching ignores case; a null name throws.
			switch( sBrowserType.ToLower() )
			{				
				// ie is my invention - used to match 'internet explorer' and 
				// to avoid the 'iexplore' word.
				case "ie":
				case "internet explorer":
					nImage = (byte)Resources.Skins.ImageIndexes.BrowserIE;
					break;
				case "firefox":
					nImage = (byte)Resources.Skins.ImageIndexes.BrowserFirefox;
					break;
				case "mozilla":
					nImage = (byte)Resources.Skins.ImageIndexes.BrowserMozilla;
					break;
				case "netscape":
					nImage = (byte)Resources.Skins.ImageIndexes.BrowserNetscape;
					break;
				case "opera":
					nImage = (byte)Resources.Skins.ImageIndexes.BrowserOpera;
					break;
				case "applemac-safari":
					nImage = (byte)Resources.Skins.ImageIndexes.BrowserSafari;
					break;
				case "maxthon":
					nImage = (byte)Resources.Skins.ImageIndexes.BrowserMaxthon;
					break;
				default:
					// -1 tells the caller that no icon matches this browser.
					nImage = -1;
					break;
			}
			return nImage;
		}

		/// <summary>
		/// Inserts the specified radTreeNode in the proper location in the nodes collection.
		/// The insertion point is determined by first looking at the type of nodes in the
		/// collection.  This lets us use more powerful but more expensive CompareTo techniques
		/// only for the nodes that are of special interest (like operators or chats).
		/// </summary>
		/// <param name="nodes">The collection of Nodes to store (or ensure that the Node exists)</param>
		/// <param name="tnNew">The RadTreeNode to insert into the collection in the right place</param>
		internal static void InsertTreeNode(RadTreeNodeCollection nodes, RadTreeNode tnNew, bool bEnsureVisible, bool bSelect)
		{												
			// -1 means no position found yet; it becomes the end of the collection below.
			int nInsertPoint = -1;

			// if the collection is empty, just goto the end
			if( 0 == nodes.Count )
			{
				nInsertPoint = 0;
			}
			// walk through the collection until sorted appropriately
			else
			{
				// These are the basic types we are dealing with
				// We first sort the collection by its basic type 
				// before we do a detailed CompareTo with objects
				// of the same basic type.
				for( int inext = 0; inext < nodes.Count; inext++ )
				{
					RadTreeNode tnCurrent = nodes[inext];
					// An operator stops at the first website node, so operators sit ahead of
					// websites in the same collection.
					if( tnCurrent.Tag is Website.GuiWebsite && tnNew.Tag is Operator.GuiOperatorAgent )
					{
						nInsertPoint = inext;
						break;
					}
					else if( tnCurrent.Tag is Operator.GuiOperatorAgent && tnNew.Tag is Chat.GuiChat )
					{
						// A chat goes under the first operator node found, at the end of that
						// operator's children. Reassigning nodes makes the duplicate check and the
						// insert below work on that child collection, not the one passed in.
						nInsertPoint = tnCurrent.Nodes.Count;
						nodes = tnCurrent.Nodes;
						break;
					}
					else if( tnCurrent.Tag is Operator.GuiOperatorAgent && tnNew.Tag is Operator.GuiOperatorAgent )
					{                        
						Operator.GuiOperatorAgent operator1 = tnCurrent.Tag as Operator.GuiOperatorAgent;
                        Operator.GuiOperatorAgent operator2 = tnNew.Tag as Operator.GuiOperatorAgent;
                        Website.GuiWebsite website1;
                        // The website is looked for one level up, or two levels up when the node
                        // above is not a website. With no ancestor, website1 stays null.
                        if (tnCurrent.GetParentByDepth(tnCurrent.Level - 1) == null)
                        {
							website1 = null;
                        }
                        else if (tnCurrent.GetParentByDepth(tnCurrent.Level - 1).Tag is Website.GuiWebsite)
                        {
                            website1 = tnCurrent.GetParentByDepth(tnCurrent.Level - 1).Tag as Website.GuiWebsite;
                        }
                        else
                        {
                            website1 = tnCurrent.GetParentByDepth(tnCurrent.Level - 2).Tag as Website.GuiWebsite;
                        }

                        int n;
                        // With a website, the comparison also gets true and that website's
                        // database id. Without one, the plain comparison is used.
                        if( null != website1 )
						{
                            int nWebsiteDataBaseID1 = website1.SharedData.DataBaseID;
							n = operator1.CompareOperators( operator1, operator2, 
                                true, nWebsiteDataBaseID1 );
						}
						else
						{													
							n = operator1.CompareOperators( operator1, operator2 );
						}
								
						// Only a result of exactly 0 or 1 stops the scan and puts the new operator
						// before this node. Any other value moves on to the next node.
						if( 0 != n && 1 != n )
						{
							continue;
						}
						nInsertPoint = inext;
						break;
					}
					else if( tnCurrent.Tag is Chat.GuiChat && tnNew.Tag is Chat.GuiChat )
					{
						Chat.GuiChat chat1 = tnCurrent.Tag as Chat.GuiChat;
						Chat.GuiChat chat2 = tnNew.Tag as Chat.GuiChat;
                        // Same rule as for operators: exactly 0 or 1 places the new chat before
                        // this node.
                        int n = chat1.Compare(chat2);								
						if( 0 != n && 1 != n )
						{
							continue;
						}
						nInsertPoint = inext;
						break;
					}
					// do default string compare - they shouldn't match any conditional or else.
					if( !(tnCurrent.Tag is Chat.GuiChat 
                        && tnNew.Tag is Operator.GuiOperatorAgent))
					{
						int n = String.Compare(tnCurrent.Text, tnNew.Text, true);
						if( 0 == n || 1 == n )
						{
							nInsertPoint = inext;
							break;
						}
					}
				}
				
				// Nothing stopped the scan, so the node is appended at the end.
				if( -1 == nInsertPoint )
				{
					nInsertPoint = nodes.Count;
				}
			}

            RadTreeNode existingNode = null;

            // skip the insertion if a node for the same object is already present
            foreach (RadTreeNode node in nodes)
            {
                // Tag is an object, so this compares references. If the same object is already
                // present, tnNew is dropped and bEnsureVisible and bSelect are ignored. The
                // existing node is left where it is.
                if (tnNew.Tag == node.Tag)
                {
                    existingNode = node;
                    break;
                }
            }

            if( null == existingNode )
            {
                nodes.Insert( nInsertPoint, tnNew );
                if( bEnsureVisible )
                {
                    tnNew.Visible = true;
                }
                if( bSelect )
                {
                    tnNew.Selected = true;
                }
            }
        }

        internal static RadTreeNode CreateOperatorTN(TreeViewType type, Operator.GuiOperatorAgent op)
        {
            // The type argument is not used here. The icon is always an operators-tree icon with
            // no website id.
            int nImage = GetTreeViewImageIndex(TreeViewType.Operators, op);
            // The same index serves as the normal and the selected image.
            RadTreeNode tn = new RadTreeNode(op.NameAndAvailability, nImage, nImage);
            tn.Tag = op;

            return tn;
        }

        internal static RadTreeNode CreateOperatorTN(TreeViewType type, Operator.GuiOperatorAgent op, Website.GuiWebsite ws)
        {
            int nImage = GetTreeViewImageIndex(type, op, ws.SharedData.DataBaseID);
            RadTreeNode tn = new RadTreeNode(op.NameAndAvailability, nImage, nImage);
            tn.Tag = op;

            return tn;
        }

        internal static RadTreeNode CreateOperatorTN(TreeViewType type, Operator.GuiOperatorAgent op, Website.GuiCallQueue cq)
        {
            // Always the call-queue icons, which are the chat tree's, with the queue's website id
            // and queue id.
            int nImage = GetTreeViewImageIndex(TreeViewType.CallQueues, op, cq.Website.SharedData.DataBaseID, cq.SharedData.DataBaseID);
            RadTreeNode tn = new RadTreeNode(op.NameAndAvailability, nImage, nImage);
            tn.Tag = op;

            return tn;
        }

        internal static int GetTreeViewImageIndex(TreeViewType type, Operator.GuiOperatorAgent op)
        {
            // With no website or queue, -1 is passed for both ids.
            return GetTreeViewImageIndex(type, op, -1, -1);
        }

        internal static int GetTreeViewImageIndex(TreeViewType type, Operator.GuiOperatorAgent op, int nWebsiteID)
        {
            // The website id is passed as the call-queue id too. That id is used only by the chat
            // tree's queue check.
            return GetTreeViewImageIndex(type, op, nWebsiteID, nWebsiteID);
        }

        internal static int GetTreeViewImageIndex(TreeViewType type, Operator.GuiOperatorAgent op, int nWebsiteID, int nCallQueueID)
        {
            int nImage;

            // True only when Availability is Available. Every other signed-in state gets the red
            // icons.
            bool isAvailableOrAway = (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.Available == op.SharedData.Availability);
                      
            // Checked first, so a signed-out operator gets a black icon for any tree type and
            // never reaches the exception below.
            if (FenvaLio.SightMax.Agent.Operator.OperatorAgentAvailability.SignedOut == op.SharedData.Availability)
            {
	            // Account admin outranks site admin, which outranks regular, in every branch of
	            // this method.
	            if( op.SharedData.Permissions.IsAccountAdmin )
	            {
		            nImage = (byte)Resources.Skins.ImageIndexes.OperatorAdminBlack;
	            }
                else if (op.IsSiteAdmin(nWebsiteID))
                {
                    nImage = (byte)Resources.Skins.ImageIndexes.OperatorSiteAdminBlack;
                }
                else
                {
                    nImage = (byte)Resources.Skins.ImageIndexes.OperatorRegularBlack;
                }
            }
            else if (TreeViewType.Operators == type)
            {
                if (isAvailableOrAway)
	            {
		            if( op.SharedData.Permissions.IsAccountAdmin )
		            {
			            nImage = (byte)Resources.Skins.ImageIndexes.OperatorAdminGreen;
		            }
                    else if (op.IsSiteAdmin(nWebsiteID))
                    {
                        nImage = (byte)Resources.Skins.ImageIndexes.OperatorSiteAdminGreen;
                    }
                    else
                    {
                        nImage = (byte)Resources.Skins.ImageIndexes.OperatorRegularGreen;
                    }
	            }
	            else // Busy
	            {
		            if( op.SharedData.Permissions.IsAccountAdmin )
		            {
                        nImage = (byte)Resources.Skins.ImageIndexes.OperatorAdminRed;
		            }
                    else if (op.IsSiteAdmin(nWebsiteID))
                    {
                        nImage = (byte)Resources.Skins.ImageIndexes.OperatorSiteAdminRed;
                    }
                    else
                    {
                        nImage = (byte)Resources.Skins.ImageIndexes.OperatorRegularRed;
                    }
	            }
            }
            else if (TreeViewType.Chats == type)
            {
                // In the chat tree the icon also shows whether the operator is active in the given
                // queue. The two-argument overload passes -1 as the queue id.
                if (op.IsActiveInQueue(nCallQueueID))
                {
                    if (op.SharedData.Permissions.IsAccountAdmin)
                    {
                        nImage = isAvailableOrAway ? (byte)Resources.Skins.ImageIndexes.OperatorAdminGreen : (byte)Resources.Skins.ImageIndexes.OperatorAdminRed;
                    }
                    else if (op.IsSiteAdmin(nWebsiteID))
                    {
                        nImage = isAvailableOrAway ? (byte)Resources.Skins.ImageIndexes.OperatorSiteAdminGreen : (byte)Resources.Skins.ImageIndexes.OperatorSiteAdminRed;
                    }
                    else
                    {
                        nImage = isAvailableOrAway ? (byte)Resources.Skins.ImageIndexes.OperatorRegularGreen : (byte)Resources.Skins.ImageIndexes.OperatorRegularRed;
                    }
                }
                else
                {
                    if (op.SharedData.Permissions.IsAccountAdmin)
                    {
                        nImage = isAvailableOrAway ? (byte)Resources.Skins.ImageIndexes.OperatorAdminGreenNoQueue : (byte)Resources.Skins.ImageIndexes.OperatorAdminRedNoQueue;
                    }
                    else if (op.IsSiteAdmin(nWebsiteID))
                    {
                        nImage = isAvailableOrAway ? (byte)Resources.Skins.ImageIndexes.OperatorSiteAdminGreenNoQueue : (byte)Resources.Skins.ImageIndexes.OperatorSiteAdminRedNoQueue;
                    }
                    else
                    {
                        nImage = isAvailableOrAway ? (byte)Resources.Skins.ImageIndexes.OperatorRegularGreenNoQueue : (byte)Resources.Skins.ImageIndexes.OperatorRegularRedNoQueue;
                    }
                }
            }
            else
            {
                // TreeViewType has only two distinct values, so this is reached only with a value
                // cast from another number.
                throw new ApplicationException("Unable to determine image type for operator.");
            }
            return nImage;
        }

        internal static void UpdateOperatorTextTN(RadTreeNode tn)
        {
            // The node's Tag must be an operator; any other Tag makes this cast throw.
            Operator.GuiOperatorAgent op = (Operator.GuiOperatorAgent)tn.Tag;
            // Assigns only when the text actually differs.
            if (tn.Text != op.NameAndAvailability)
            {
                tn.Text = op.NameAndAvailability;
            }
        }

        internal static void UpdateOperatorIconTN(RadTreeNode tn, bool bAvailChanged, bool bSignInChanged)
        {
            Operator.GuiOperatorAgent op = (Operator.GuiOperatorAgent)tn.Tag;

            // Null for a top-level node.
            RadTreeNode parentTN = tn.GetParentByDepth(tn.Level - 1);

            int nImage = -1;
            // if the avail changes, we need to check and see if the Operator Icon does as well
            if (bAvailChanged && null == parentTN)
            {
                nImage = GetTreeViewImageIndex(TreeViewType.Operators, op);
            }
            else if (bAvailChanged && parentTN.Tag is Website.GuiWebsite)
            {
                Website.GuiWebsite website = (Website.GuiWebsite)parentTN.Tag;
                nImage = GetTreeViewImageIndex(TreeViewType.Operators, op, website.SharedData.DataBaseID);
            }
            else if (bAvailChanged || bSignInChanged)
            {
                if (null != parentTN && parentTN.Tag is Website.GuiCallQueue)
                {
                    Website.GuiCallQueue queue = (Website.GuiCallQueue)parentTN.Tag;
                    nImage = GetTreeViewImageIndex(TreeViewType.CallQueues, op, queue.SharedData.WebsiteDataBaseID, queue.SharedData.DataBaseID);
                }
            }
            // -1 means no case applied, and the current icon is kept.
            if (-1 != nImage)
            {
                tn.ImageIndex = tn.SelectedImageIndex = nImage;
            }
        }
	}
}
