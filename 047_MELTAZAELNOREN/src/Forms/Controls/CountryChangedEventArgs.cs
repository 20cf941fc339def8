/*
 * Event data that carries the ID of a chosen country. The value is fixed at construction because
 * the property has no setter.
 */
using System;
using System.Windows.Forms;

using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Forms.Controls
{
	/// <summary>
	/// Summary description for CountryChangedEventArgs.
	/// </summary>
	public class CountryChangedEventArgs : EventArgs
	{
		string countryID;

		public CountryChangedEventArgs(string countryID)
		{
			this.countryID = countryID;
		}

		public string CountryID
		{
			get
			{
				return this.countryID;
			}
		}
	}
}
