using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.CI;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// The strip below the main menu: the caption on the left, the logged on user with a logout
	/// link on the right, and one button a screen (tab) along the bottom. Clicking a button asks
	/// TabChanging first; when nobody cancels, the button becomes the selected one and TabChanged
	/// follows. While the strip is disabled its buttons show the disabled colours.
	/// </summary>
	public class OBHeaderStrip : UserControl
	{
		#region member variables
		private const int ButtonHeight = 24;
		private const int ButtonSpacing = 4;
		private string caption = "";
		private string loggedOnUser = "";
		private bool keepFocus;
		private Color buttonBackgroundColor = Color.DarkBlue;
		private Color buttonBorderColor = Color.Silver;
		private Color buttonPressedBackgroundColor = Color.White;
		private Color buttonPressedBorderColor = Color.White;
		private Color disabledButtonBackgroundColor = Color.Gray;
		private Color disabledButtonBorderColor = Color.White;
		private readonly List<string> tabNames = new List<string>();
		private readonly Dictionary<string, string> tabTexts = new Dictionary<string, string>();
		private string selectedTab = "";
		private readonly LinkLabel logoutLink;
		#endregion

		#region events
		public event SelectedTabChanging TabChanging;
		public event SelectedTabChanged TabChanged;
		public event EventHandler LogoutClick;
		#endregion

		#region constructors
		public OBHeaderStrip()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.Selectable, false);
			logoutLink = new LinkLabel();
			logoutLink.AutoSize = true;
			logoutLink.LinkColor = Color.White;
			logoutLink.ActiveLinkColor = Color.White;
			logoutLink.BackColor = Color.Transparent;
			logoutLink.Visible = false;
			logoutLink.LinkClicked += new LinkLabelLinkClickedEventHandler(logoutLink_LinkClicked);
			Controls.Add(logoutLink);
			Font = OBFont.Standard;
		}
		#endregion

		#region properties
		public string Caption
		{
			get { return caption; }
			set { caption = value ?? ""; Invalidate(); }
		}

		/// <summary>
		/// The user shown on the right; the logout link shows only while somebody is logged on.
		/// </summary>
		public string LoggedOnUser
		{
			get { return loggedOnUser; }
			set
			{
				loggedOnUser = value ?? "";
				logoutLink.Text = loggedOnUser;
				logoutLink.Visible = loggedOnUser.Length > 0;
				PlaceLogoutLink();
				Invalidate();
			}
		}

		/// <summary>
		/// When false, clicking the strip leaves the focus where it was.
		/// </summary>
		public bool KeepFocus
		{
			get { return keepFocus; }
			set { keepFocus = value; SetStyle(ControlStyles.Selectable, value); }
		}

		public Color ButtonBackgroundColor
		{
			get { return buttonBackgroundColor; }
			set { buttonBackgroundColor = value; Invalidate(); }
		}

		public Color ButtonBorderColor
		{
			get { return buttonBorderColor; }
			set { buttonBorderColor = value; Invalidate(); }
		}

		public Color ButtonPressedBackgroundColor
		{
			get { return buttonPressedBackgroundColor; }
			set { buttonPressedBackgroundColor = value; Invalidate(); }
		}

		public Color ButtonPressedBorderColor
		{
			get { return buttonPressedBorderColor; }
			set { buttonPressedBorderColor = value; Invalidate(); }
		}

		public Color DisabledButtonBackgroundColor
		{
			get { return disabledButtonBackgroundColor; }
			set { disabledButtonBackgroundColor = value; Invalidate(); }
		}

		public Color DisabledButtonBorderColor
		{
			get { return disabledButtonBorderColor; }
			set { disabledButtonBorderColor = value; Invalidate(); }
		}

		/// <summary>
		/// The name of the selected tab, "" when none.
		/// </summary>
		public string SelectedTab
		{
			get { return selectedTab; }
		}
		#endregion

		#region tabs
		/// <summary>
		/// Adds a tab button at the end, or changes the text of the tab of that name.
		/// </summary>
		public void AddTab(string name, string text)
		{
			if (!tabNames.Contains(name))
			{
				tabNames.Add(name);
			}
			tabTexts[name] = text;
			Invalidate();
		}

		public void RemoveTab(string name)
		{
			tabNames.Remove(name);
			tabTexts.Remove(name);
			if (selectedTab == name)
			{
				selectedTab = "";
			}
			Invalidate();
		}

		/// <summary>
		/// Selects a tab as a click on its button does: TabChanging may cancel, TabChanged
		/// follows. Returns whether the tab is the selected one afterwards.
		/// </summary>
		public bool SelectTab(string name)
		{
			if (!Enabled || !tabNames.Contains(name))
			{
				return false;
			}
			if (name == selectedTab)
			{
				return true;
			}
			bool cancel = false;
			if (TabChanging != null)
			{
				TabChanging(this, selectedTab, name, ref cancel);
			}
			if (cancel)
			{
				return false;
			}
			selectedTab = name;
			Invalidate();
			if (TabChanged != null)
			{
				TabChanged(this, name);
			}
			return true;
		}

		private Rectangle GetTabBounds(int index)
		{
			int width = 0;
			int left = ButtonSpacing;
			using (Graphics g = CreateGraphics())
			{
				for (int i = 0; i <= index; i++)
				{
					left += width + (i > 0 ? ButtonSpacing : 0);
					width = (int)g.MeasureString(tabTexts[tabNames[i]], Font).Width + 24;
				}
			}
			return new Rectangle(left, Height - ButtonHeight, width, ButtonHeight - 1);
		}
		#endregion

		#region painting and mouse
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			using (Brush captionBrush = new SolidBrush(ForeColor == SystemColors.ControlText ? Color.White : ForeColor))
			{
				g.DrawString(caption, OBFont.StandardBold, captionBrush, ButtonSpacing, 4);
			}
			for (int i = 0; i < tabNames.Count; i++)
			{
				string name = tabNames[i];
				Rectangle bounds = GetTabBounds(i);
				bool selected = name == selectedTab;
				Color back = !Enabled ? disabledButtonBackgroundColor : selected ? buttonPressedBackgroundColor : buttonBackgroundColor;
				Color border = !Enabled ? disabledButtonBorderColor : selected ? buttonPressedBorderColor : buttonBorderColor;
				Color text = selected ? buttonBackgroundColor : buttonPressedBackgroundColor;
				using (Brush backBrush = new SolidBrush(back))
				using (Pen borderPen = new Pen(border))
				using (Brush textBrush = new SolidBrush(text))
				{
					g.FillRectangle(backBrush, bounds);
					g.DrawRectangle(borderPen, bounds);
					StringFormat format = new StringFormat();
					format.Alignment = StringAlignment.Center;
					format.LineAlignment = StringAlignment.Center;
					g.DrawString(tabTexts[name], selected ? OBFont.StandardBold : Font, textBrush, bounds, format);
				}
			}
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			for (int i = 0; i < tabNames.Count; i++)
			{
				if (GetTabBounds(i).Contains(e.Location))
				{
					SelectTab(tabNames[i]);
					return;
				}
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			PlaceLogoutLink();
		}

		private void PlaceLogoutLink()
		{
			if (logoutLink != null)
			{
				logoutLink.Location = new Point(Width - logoutLink.Width - ButtonSpacing, 4);
			}
		}

		private void logoutLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (LogoutClick != null)
			{
				LogoutClick(this, EventArgs.Empty);
			}
		}
		#endregion
	}
}
