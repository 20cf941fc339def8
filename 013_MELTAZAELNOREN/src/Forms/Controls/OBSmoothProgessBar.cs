using System;
using System.Drawing;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// A progress bar painted as one smooth block in ProgressBarColor, filled in proportion to
	/// Value between Minimum and Maximum.
	/// </summary>
	public class OBSmoothProgessBar : UserControl
	{
		#region member variables
		private int minimum = 0;
		private int maximum = 100;
		private int value = 0;
		private Color progressBarColor = Color.Blue;
		#endregion

		#region constructors
		public OBSmoothProgessBar()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
		}
		#endregion

		#region properties
		public int Minimum
		{
			get { return minimum; }
			set
			{
				minimum = value;
				if (maximum < minimum) maximum = minimum;
				Value = this.value;
			}
		}

		public int Maximum
		{
			get { return maximum; }
			set
			{
				maximum = value;
				if (minimum > maximum) minimum = maximum;
				Value = this.value;
			}
		}

		/// <summary>
		/// Kept between Minimum and Maximum.
		/// </summary>
		public int Value
		{
			get { return value; }
			set
			{
				this.value = Math.Max(minimum, Math.Min(maximum, value));
				Invalidate();
			}
		}

		public Color ProgressBarColor
		{
			get { return progressBarColor; }
			set { progressBarColor = value; Invalidate(); }
		}
		#endregion

		#region painting
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (maximum > minimum)
			{
				int width = (int)((long)ClientSize.Width * (value - minimum) / (maximum - minimum));
				using (Brush brush = new SolidBrush(progressBarColor))
				{
					e.Graphics.FillRectangle(brush, 0, 0, width, ClientSize.Height);
				}
			}
		}
		#endregion
	}
}
