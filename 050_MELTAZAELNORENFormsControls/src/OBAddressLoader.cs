namespace MELTAZA.ELNOREN.Forms.Controls
{
	using System.Windows.Forms;

	/// <summary>
	/// Creates the address control for a country, and puts a new one in the place of an old one
	/// when the country changes. The new control carries over the old one's place, layout,
	/// options, texts and address (the caller sets which fields show), but none of its event handlers.
	/// </summary>
	public static class OBAddressLoader
	{
		/// <summary>
		/// A new address control for the country (two letter ISO code).
		/// </summary>
		public static OBAddress InitialiseAddressControl(string countryID)
		{
			OBAddress address = new OBAddress();
			address.CountryID = countryID;
			return address;
		}

		/// <summary>
		/// Replaces oldControl in parent by a new control for the country and returns the new
		/// one; with no old control the new one is added to parent.
		/// </summary>
		public static OBAddress ReplaceAddressControl(Control parent, OBAddress oldControl, string countryID)
		{
			OBAddress address = InitialiseAddressControl(countryID);
			if (oldControl == null)
			{
				if (parent != null)
				{
					parent.Controls.Add(address);
				}
				return address;
			}
			address.Name = oldControl.Name;
			address.Location = oldControl.Location;
			address.Size = oldControl.Size;
			address.Anchor = oldControl.Anchor;
			address.Dock = oldControl.Dock;
			address.TabIndex = oldControl.TabIndex;
			address.LabelsAboveText = oldControl.LabelsAboveText;
			address.Options = oldControl.Options;
			address.Translation = oldControl.Translation;
			if (oldControl.Address != null)
			{
				address.Address = oldControl.Address;
				address.CountryID = countryID;
			}
			Control oldParent = oldControl.Parent;
			if (oldParent != null)
			{
				int index = oldParent.Controls.GetChildIndex(oldControl);
				oldParent.Controls.Remove(oldControl);
				oldParent.Controls.Add(address);
				oldParent.Controls.SetChildIndex(address, index);
			}
			else if (parent != null)
			{
				parent.Controls.Add(address);
			}
			// The old control may still be raising the event that led here; it is let go of once
			// that is over.
			if (oldParent != null && oldParent.IsHandleCreated)
			{
				oldParent.BeginInvoke(new MethodInvoker(oldControl.Dispose));
			}
			else
			{
				oldControl.Dispose();
			}
			return address;
		}
	}
}
