using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A list of named questions (InterrogatorControls), one below the other, in the order they
	/// were added. A change the user makes to any of them is raised as ActionOccurred.
	/// </summary>
	public class Interrogator : Panel
	{
		private readonly List<InterrogatorControl> interrogatorControls = new List<InterrogatorControl>();

		public event ControlActionOccurred ActionOccurred;

		public Interrogator()
		{
			AutoScroll = true;
		}

		public bool ContainsInterrogatorControl(string controlName)
		{
			return GetInterrogatorControl(controlName) != null;
		}

		/// <summary>
		/// The control of that name, or null.
		/// </summary>
		public InterrogatorControl GetInterrogatorControl(string controlName)
		{
			foreach (InterrogatorControl control in interrogatorControls)
			{
				if (control.ControlName == controlName)
				{
					return control;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a control at the end; toolTipText shows when the mouse rests on it (none when
		/// empty).
		/// </summary>
		public InterrogatorControl AddInterrogatorControl(controlType type, string controlName, string description, string toolTipText)
		{
			InterrogatorControl control = new InterrogatorControl(type, controlName, description, toolTipText);
			control.ActionOccurred += new ControlActionOccurred(control_ActionOccurred);
			interrogatorControls.Add(control);
			Controls.Add(control);
			ArrangeControls();
			return control;
		}

		public void RemoveInterrogatorControl(string controlName)
		{
			InterrogatorControl control = GetInterrogatorControl(controlName);
			if (control != null)
			{
				interrogatorControls.Remove(control);
				Controls.Remove(control);
				control.Dispose();
				ArrangeControls();
			}
		}

		/// <summary>
		/// Shows each control's current Description.
		/// </summary>
		public void RefreshDescriptions()
		{
			foreach (InterrogatorControl control in interrogatorControls)
			{
				control.RefreshDescription();
			}
		}

		private void ArrangeControls()
		{
			int top = 4;
			foreach (InterrogatorControl control in interrogatorControls)
			{
				control.SetBounds(4, top, Math.Max(0, ClientSize.Width - 8), control.Height);
				top += control.Height;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			ArrangeControls();
		}

		private void control_ActionOccurred(object sender, ControlActionOccurredEventArgs e)
		{
			if (ActionOccurred != null)
			{
				ActionOccurred(this, e);
			}
		}
	}
}
