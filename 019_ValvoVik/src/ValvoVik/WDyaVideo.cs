/*
 * Wraps a native DyaVideo library that draws animation frames straight into this control's window
 * handle. DrawImageEx draws the frame for a given index, and each paint redraws frame 250, the top
 * of the range the calibration editor sets.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;


namespace ValvoVik
{
  public class WDyaVideo : UserControl
  {
    private System.ComponentModel.IContainer components;


    public WDyaVideo()
    {
      InitializeComponent();
    }





    [DllImport( "DyaVideo", SetLastError = true ) ]
    public static extern void DrawImage( IntPtr hWnd, int idx );


    /// <summary>
    /// The byte is widened to int and passed with the window handle; reading Handle creates the
    /// window handle if it does not exist yet.
    /// </summary>
    public void DrawImageEx( Byte byValue )
    {
      DrawImage( this.Handle, byValue );
    }


    private void WDyaVideo_Paint( object sender, PaintEventArgs e )
    {
      DrawImage( this.Handle, 250 );
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if ( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // WDyaVideo
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Name = "WDyaVideo";
      this.Size = new System.Drawing.Size(499, 534);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.WDyaVideo_Paint);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
