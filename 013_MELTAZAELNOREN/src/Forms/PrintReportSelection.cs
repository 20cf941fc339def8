/*
 * Builds a fixed dialog in code around a checked list with one entry per report, in the list's
 * order and all ticked, so that SelectedReports can turn each ticked position back into the report
 * at that index. OK and Cancel close the dialog with their results, and the caller reads
 * SelectedReports afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Editors;

namespace MELTAZA.ELNOREN.Forms {
	/// <summary>
	/// Offers the open job's printable reports (all ticked) for printing; OK takes the ticked ones.
	/// </summary>
	public class PrintReportSelection : Form {
		private readonly CheckedListBox reportList = new CheckedListBox();
		private readonly Button buttonOK = new Button();
		private readonly Button buttonCancel = new Button();
		private readonly IList<PrintableReportDetails> reports;

		public PrintReportSelection(IList<PrintableReportDetails> reports, string caption) {
			this.reports = reports;
			Text = caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(320, 200);
			reportList.Name = "reportList";
			reportList.CheckOnClick = true;
			reportList.SetBounds(12, 12, 296, 140);
			// Items are added in the order of reports, which keeps item i paired with reports[i];
			// SelectedReports depends on that pairing.
			foreach (PrintableReportDetails report in reports) {
				reportList.Items.Add(report.ReportDisplayName, true);
			}
			buttonOK.Name = "buttonOK";
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.SetBounds(152, 164, 75, 23);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.SetBounds(233, 164, 75, 23);
			Controls.Add(reportList);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
		}

		/// <summary>
		/// The reports ticked.
		/// </summary>
		public List<PrintableReportDetails> SelectedReports {
			get {
				List<PrintableReportDetails> selected = new List<PrintableReportDetails>();
				// The loop walks the caller's list by index, so an empty list, or unticking every
				// entry, gives an empty result.
				for (int i = 0; i < reports.Count; i++) {
					if (reportList.GetItemChecked(i)) {
						selected.Add(reports[i]);
					}
				}
				return selected;
			}
		}
	}
}
