/*
 * Shows an IDataInspectable in a top-most window filled by a BlobViewer. Each time the window is
 * activated, the blob refreshes its data types from its data. Each time the window loses
 * activation, the viewer's edits are ended and the blob applies its data types back to its data.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using MELTAZA.ELNOREN.Forms.Controls;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Forms
{
	public class BlobViewerFrm : Form
	{
		private BlobViewer blobViewer;
		private IDataInspectable blob;
		private System.ComponentModel.IContainer components;

		public BlobViewerFrm()
		{
			InitializeComponent();
		}


		/// <summary>
		/// Only this constructor sets blob and blobViewer, which the activation handlers use.
		/// </summary>
		public BlobViewerFrm(IDataInspectable whichBlob)
		{
			InitializeComponent();
			blob = whichBlob;
			InitBlobViewer(whichBlob);
		}

		private void InitBlobViewer(IDataInspectable whichBlob)
		{
			blobViewer = new BlobViewer(whichBlob);
			this.Controls.Add(blobViewer);
			blobViewer.Dock = DockStyle.Fill;
		}


		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			blobViewer.EndEdits();
			blob.ApplyDataTypesToData();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			blob.UpdateDataTypesFromData();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// BlobViewerFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(535, 531);
			this.Name = "BlobViewerFrm";
			this.Text = "DataBlob Viewer";
			this.TopMost = true;
			this.ResumeLayout(false);

		}

		#endregion
	}
}
