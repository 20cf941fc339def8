/*
 * Supplies an about-dialog plugin that shows the data station's name, version, software edition
 * and licence text. Each read of ProvidedUserControl builds a new DetailsControl and fills its
 * rich text box with RTF assembled from translated strings. The plugin keeps that control so that
 * Dispose can release it.
 */
using System;
using System.Windows.Forms;
using MELTAZA.ELNOREN.Applications;
using MELTAZA.ELNOREN.Data;

namespace MELTAZA.ELNOREN.Tools
{
	public partial class DataStationDetails : AboutPluginBase, IAboutPlugin, IDisposable
	{
		public DataStationDetails()
		{ }

		public override string ToString()
		{
			// Uses translation key 10000 with the "Datastation" fallback, the same pair
			// GetDataStationVersion uses, so the list entry and the details name agree.
			return GetTranslation(base.ObTranslation, 10000, "Datastation") + " " + Application.ProductVersion;
		}

		void DataStationInfo(DetailsControl uctrl)
		{
			int Id = LicenceInfo.GetProductID();
			string strName = "Name: " + LicenceInfo.GetLicenceInfo(SynoRa.LicenceInfoType.UserName);
			strName = GetDataStationVersion(ObTranslation);
			string licence = string.Empty;
			try
			{
				// If the licence lookup throws, licence stays empty and the RTF is still built
				// with an empty paragraph in its place.
				licence = base.GetLicenseInfo(Application.ProductVersion, Id);
			}
			catch (Exception e)
			{
				System.Console.WriteLine(e.Message);
			}

			string strAddress = ManufacturerInfo("Example Medical GmbH|Sample Street 1|D-00000 Sampletown|Germany.");

			// The parts are separated by RTF \par paragraph breaks.
			uctrl.RtfBox.Rtf = RtfHeader() + strName + "\\par " + licence + "\\par " + strAddress + "}";
		}

		private string GetDataStationVersion(IOBTranslation obTranslation)
		{
			// product name and version
			string name = GetTranslation(ObTranslation, 17019, "Name") + ": ";
			// Only the Professional and Production editions add a suffix, giving for example
			// "Name: Datastation <version> - professional"; any other edition leaves just the name
			// and version.
			name += GetTranslation(obTranslation, 10000, "Datastation")
				+ " " + Application.ProductVersion;
			// append software edition (could be production, professional, ...)
			if (SynoRa.ValidSoftwareEdition == SoftwareEdition.Professional)
				name += " - " + GetTranslation(obTranslation, 16041, "professional");
			else if (SynoRa.ValidSoftwareEdition == SoftwareEdition.Production)
				name += " - " + GetTranslation(obTranslation, 16042, "production");
			return name;
		}
	}

	public partial class DataStationDetails : AboutPluginBase, IAboutPlugin, IDisposable
	{
		//Plugin description
		const string myName = "Data Station";
		/// IAboutPlugin-Interface---------------

		#region IAboutPlugin Members

		public string Identifier
		{
			get
			{
				return "D0DDE5A6-1FB7-4626-97F2-CE4A7AAE2716";
			}
		}

		public string Name
		{
			get
			{
				return myName;
			}
		}

		public System.Windows.Forms.UserControl ProvidedUserControl
		{
			get
			{
				// Each access creates and fills a new control, and the field keeps the latest one
				// for Dispose.
				detailsControl = new DetailsControl();
				DataStationInfo(detailsControl);
				return detailsControl;
			}
		}

		#endregion

		#region IDisposable Members

		private void Dispose(bool disposing)
		{
			// Once disposed is set, later calls skip disposing the control.
			if (!disposed)
			if (disposing && detailsControl != null) 
			{
				detailsControl.Dispose();
				detailsControl = null;
			}
			disposed = true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private bool disposed = false;
		DetailsControl detailsControl;

		#endregion
	}
}
