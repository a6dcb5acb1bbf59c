/*
 * Keeps one notification type's label, tooltip and three on/off channels (Sound, NotifyWnd and
 * Flash), which GuiOptions reads and sets through the subgroup indexer.
 */
namespace FenvaLio.SightMax.OperatorGUIv3.Options
{
	internal class Notification
	{
		internal readonly NotificationOptionsGroup Group;
		internal readonly string DisplayName;
		internal readonly string ToolTipText;

		#region Public instance constructors
		/// <summary>
		/// All three channels start on until a caller overwrites them.
		/// </summary>
		internal Notification(NotificationOptionsGroup group, string sName, string sToolTipText)
		{
			Group = group;
			DisplayName = sName;
			ToolTipText = sToolTipText;
			m_bSound = true;
			m_bNotifyWnd = true;
			m_bFlash = true;
		}
		#endregion

		#region Public instance indexers

		internal bool this[int n]
		{
			get
			{
				return false;
			}

		}
		#endregion

		#region Public instance methods
		/// <summary>
		/// Routes through the subgroup indexer, so an unrecognised subgroup is ignored.
		/// </summary>
		internal void SetNotification(NotificationOptionsSubGroup sub, bool bUse)
		{
			this[sub] = bUse;
		}
		#endregion
		
		#region Private instance fields
		/// <summary>
		/// Backing values for the three channels, reached only through the subgroup indexer.
		/// </summary>
		private bool m_bSound;
		private bool m_bNotifyWnd;
		private bool m_bFlash;
		#endregion

		#region Private instance properties
		/// <summary>
		/// Reading an unrecognised subgroup gives false, and writing one changes nothing.
		/// </summary>
		internal bool this[NotificationOptionsSubGroup sub]
		{
			get
			{
				switch (sub)
				{
					case NotificationOptionsSubGroup.Sound:
                        return m_bSound;

					case NotificationOptionsSubGroup.NotifyWnd:
						return m_bNotifyWnd;

					case NotificationOptionsSubGroup.Flash:
						return m_bFlash;

					default:
						return false;
				}
			}
			set
			{
				switch (sub)
				{
					case NotificationOptionsSubGroup.Sound:
					{
						m_bSound = value;
						break;
					}
					case NotificationOptionsSubGroup.NotifyWnd:
					{
						m_bNotifyWnd = value;
						break;
					}
					case NotificationOptionsSubGroup.Flash:
					{
						m_bFlash = value;
						break;
					}
				}
			}
		}
		#endregion
	}
}
