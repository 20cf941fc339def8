/*
 * Windows Forms user control that edits an address record through a multiline address box, city, a
 * country picker, phone, mobile, fax and email. Assigning Address copies the record into the
 * boxes. Each later text edit is written straight back to the bound record and raises ValueChanged
 * when the record reports a change. Reading Address first copies the whole screen back. The
 * country list is built from the framework's specific cultures, and committing a different country
 * raises CountryChanged. UpdateLayout stacks only the visible lines named in AddressOrder and
 * sizes the control to fit, while ControlValuesValid gathers per-field errors using the nested
 * options and translation classes.
 */
namespace MELTAZA.ELNOREN.Forms.Controls
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Globalization;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;
	using MELTAZA.ELNOREN.Data;

	/// <summary>
	/// MELTAZA.ELNOREN.Forms.Controls.OBAddress is a user control which lets you
	/// manage an MELTAZA.ELNOREN.Data.Address.
	/// </summary>
	public class OBAddress : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Two-letter region code last committed or assigned, compared case-insensitively.
		/// FillFields uses it when a record has no country. It starts empty, so no country is
		/// selected at first.
		/// </summary>
		private string localCountryID;
		private bool disposed;
		private bool labelsAboveText;
		/// <summary>
		/// Pixel gap added below each laid-out line in UpdateLayout, and kept as the right margin
		/// of the inputs in ArrangeTextboxes.
		/// </summary>
		private int distanceBetweenControls;
		/// <summary>
		/// Required flags and maximum lengths read by FormRequired, FormMaxLength and the Validate
		/// methods; the Visible setters write to it when they hide a line.
		/// </summary>
		private AddressOptions localOptions;
		private AddressTranslation localTranslation;
		/// <summary>
		/// The bound record, or null. Field writes in addressDetails_Changed and UpdateLocalAddress
		/// happen only while it is set.
		/// </summary>
		protected IAddressDetails localAddress;
		private System.ComponentModel.Container components;
		protected ComboBox comboBoxCountry;
		protected Label labelAddress;
		protected Label labelPhone;
		protected Label labelFax;
		protected Label labelMobile;
		protected Label labelEmail;
		protected Label labelRequiredAddress;
		protected Label labelRequiredCity;
		protected Label labelRequiredPhone;
		protected Label labelRequiredMobile;
		protected Label labelRequiredFax;
		protected Label labelRequiredEmail;
		protected Label labelCity;
		protected Label labelCountry;
		protected Label labelRequiredCountry;
		/// <summary>
		/// Holds textBoxCity, so for the City line this panel, not the text box, is the direct
		/// child that UpdateLayout and ArrangeTextboxes move and size.
		/// </summary>
		protected Panel paneltextCity;
		protected TextBox textBoxCity;
		protected TextBox textBoxPhone;
		protected TextBox textBoxFax;
		protected TextBox textBoxMobile;
		protected TextBox textBoxEmail;
		protected TextBox textBoxAddress;

		private CountryChangedEventHandler CountryChangedHandler;
		
		private OnValueChanged ValueChangedHandler;

		/// <summary>
		/// InitializeComponent must run first because InitCountrySettings fills the combo box it
		/// creates. Options and Translation get default objects here, so the Load handler has
		/// something to read. The country list starts with no selection because localCountryID is
		/// empty.
		/// </summary>
		public OBAddress() : base()
		{
			this.InitializeComponent();

			this.localAddress = null;
			this.components = null;
			this.localTranslation = null;
			this.localOptions = null;
			this.localCountryID = String.Empty;
			this.labelsAboveText = true;
			this.distanceBetweenControls = 2;

			this.localTranslation = new AddressTranslation();
			this.localOptions = new AddressOptions();

			this.InitCountrySettings();
		}

		/// <summary>
		/// The order in which the address lines are laid out.
		/// </summary>
		protected virtual string[] AddressOrder
		{
			get
			{
				// Each entry is the suffix that UpdateLayout appends to textBox, paneltext,
				// comboBox, label, panelLabel and labelRequired to find a line's controls. An
				// override can therefore reorder lines or add one whose controls follow that
				// naming. A new array is built on every call.
				string[] order = new string[7];
				order[0] = "Address";
				order[1] = "City";
				order[2] = "Country";
				order[3] = "Phone";
				order[4] = "Mobile";
				order[5] = "Fax";
				order[6] = "Email";
				return order;
			}
		}

		#region public properties
		/// <summary>
		/// The country in which the address is located.  This is the
		/// two letter ISO name for the country.
		/// (the current country for the address)
		/// </summary>
		[Browsable(false)]
		public string CountryID
		{
			set
			{
				// Because StrEq ignores case, assigning the same code in other letter case leaves
				// the stored value, the record and the selection untouched. A new value is stored
				// exactly as given, without upper-casing, and no CountryChanged event is raised
				// from here.
				if(!StrEq(this.localCountryID, value))
				{
					this.localCountryID = value;

					if(this.localAddress != null)
					{
						// The bound record's country is written at once, so it is updated even
						// when no entry in the combo box matches the code.
						this.localAddress.Country = this.localCountryID;
					}

					// If no listed region has this code, the combo box selection is cleared.
					this.SelectCountryItem(this.localCountryID);
				}

			}
			get
			{
				return this.localCountryID;
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Show/ hide the country line, if hidden this can not be used as a required field")]
		public bool CountryVisible
		{
			set
			{
				// Hiding the line also clears the required option, so ValidateCountry stops
				// demanding a selection. Showing it again only restores the marker from the
				// options, which stays off unless RequiredCountry is set again afterwards. The
				// getter reads the label's Visible, which is false whenever this control itself is
				// hidden.
				this.labelCountry.Visible = value;
				this.comboBoxCountry.Visible = value;

				if(value)
				{
					this.labelRequiredCountry.Visible = this.localOptions.RequiredCountry;
				}
				else
				{
					this.labelRequiredCountry.Visible = value;
					this.localOptions.RequiredCountry = value;
				}

				this.UpdateLayout();
			}
			get
			{
				return this.labelCountry.Visible;
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Show/ hide the email line, if hidden this can not be used as a required field")]
		public bool EmailVisible
		{
			set
			{
				// Same pattern as CountryVisible: hiding clears RequiredEmail so an empty box is
				// no longer reported as missing, and UpdateLayout drops the line and shrinks the
				// control.
				this.labelEmail.Visible = value;
				this.textBoxEmail.Visible = value;

				if(value)
				{
					this.labelRequiredEmail.Visible = this.localOptions.RequiredEmail;
				}
				else
				{
					this.labelRequiredEmail.Visible = value;
					this.localOptions.RequiredEmail = value;
				}

				this.UpdateLayout();
			}
			get
			{
				return this.labelEmail.Visible;
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Show/ hide the fax line, if hidden this can not be used as a required field")]
		public bool FaxVisible
		{
			set
			{
				// Same pattern as CountryVisible, applied to the fax label, box, marker and
				// RequiredFax.
				this.labelFax.Visible = value;
				this.textBoxFax.Visible = value;

				if(value)
				{
					this.labelRequiredFax.Visible = this.localOptions.RequiredFax;
				}
				else
				{
					this.labelRequiredFax.Visible = value;
					this.localOptions.RequiredFax = value;
				}

				this.UpdateLayout();
			}
			get
			{
				return this.labelFax.Visible;
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Show/ hide the mobile line, if hidden this can not be used as a required field")]
		public bool MobileVisible
		{
			set
			{
				// Same pattern as CountryVisible, applied to the mobile label, box, marker and
				// RequiredMobile.
				this.labelMobile.Visible = value;
				this.textBoxMobile.Visible = value;

				if(value)
				{
					this.labelRequiredMobile.Visible = this.localOptions.RequiredMobile;
				}
				else
				{
					this.labelRequiredMobile.Visible = value;
					this.localOptions.RequiredMobile = value;
				}

				this.UpdateLayout();
			}
			get
			{
				return this.labelMobile.Visible;
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Show/ hide the phone line, if hidden this can not be used as a required field")]
		public bool PhoneVisible
		{
			set
			{
				// Same pattern as CountryVisible, applied to the phone label, box, marker and
				// RequiredPhone.
				this.labelPhone.Visible = value;
				this.textBoxPhone.Visible = value;

				if(value)
				{
					this.labelRequiredPhone.Visible = this.localOptions.RequiredPhone;
				}
				else
				{
					this.labelRequiredPhone.Visible = value;
					this.localOptions.RequiredPhone = value;
				}

				this.UpdateLayout();
			}
			get
			{
				return this.labelPhone.Visible;
			}
		}

		[Browsable(true)]
		[DefaultValue(true)]
		[Description("Show labels above or left of textbox")]
		public bool LabelsAboveText
		{
			set
			{
				// The new placement takes effect at once because the layout is redone, which also
				// reruns ArrangeTextboxes to move the inputs horizontally.
				this.labelsAboveText = value;
				this.UpdateLayout();
			}
			get
			{
				return this.labelsAboveText;
			}
		}

		/// <summary>
		/// The default MELTAZA.ELNOREN.Data.Address that is
		/// bound to the user control.  Use [set] to load
		/// an MELTAZA.ELNOREN.Data.Address into the control and 
		/// an MELTAZA.ELNOREN.Data.Address will be converted from the 
		/// user created along with any changes to the object.  
		/// This holds the final data.
		/// </summary>
		public IAddressDetails Address
		{
			set
			{
				// A null value is stored but the boxes are left alone, so the screen keeps showing
				// the previous record's values.
				this.localAddress = value;

				if(this.localAddress != null)
				{
					this.FillFields(this.localAddress);
					// Filling the boxes fires TextChanged, and addressDetails_Changed writes those
					// values back into this same record. Clearing Changed afterwards makes a
					// freshly loaded record count as unmodified. This order must be kept, or
					// loading would look like a user edit.
					this.localAddress.Changed = false;
				}
			}
			get
			{
				// Reading the property has a side effect: every box and the selected country are
				// copied into the record first. That includes the country, which edits in the
				// combo box never write to the record themselves.
				this.UpdateLocalAddress(this.localAddress);

				return this.localAddress;
			}
		}

		public AddressOptions Options
		{
			set
			{
				// Only the reference is replaced. Markers, lengths and layout keep their old state
				// until Refresh, or FormRequired and FormMaxLength, are called.
				this.localOptions = value;
			}
			get
			{
				return this.localOptions;
			}
		}

		public AddressTranslation Translation
		{
			set
			{
				// Only the reference is replaced, so label texts change on the next FormTranslate
				// or Refresh. Error texts are read at validation time and apply at once.
				this.localTranslation = value;
			}
			get
			{
				return this.localTranslation;
			}
		}

		#endregion

		#region Events
		public event CountryChangedEventHandler CountryChanged
		{
			add
			{
				// Subscribers are combined into the private delegate field, which OnCountryChanged
				// invokes.
				this.CountryChangedHandler += value;
			}
			remove
			{
				this.CountryChangedHandler -= value;
			}
		}

		public event OnValueChanged ValueChanged
		{
			add
			{
				// Subscribers are combined into the private delegate field, which OnValueChanged
				// invokes.
				this.ValueChangedHandler += value;
			}
			remove
			{
				this.ValueChangedHandler -= value;
			}
		}

		#endregion

		/// <summary>
		/// Tests for equality of strings in a case insensitive way
		/// </summary>
		/// <param name="s1">string to be compared to</param>
		/// <param name="s2">string to compare</param>
		/// <returns></returns>
		protected static bool StrEq(string s1, string s2)
		{
			bool rtnValue = false;

			// OrdinalIgnoreCase compares characters without culture rules. String.Compare treats
			// two nulls as equal and orders null before any string. So StrEq(null, null) is true
			// while StrEq(null, "") is false, and a null record field always differs from an empty
			// box.
			if(String.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0)
			{
				rtnValue = true;
			}

			return rtnValue;
		}

		public override void Refresh()
		{
			// Layout runs first here, so ArrangeTextboxes measures the labels as they were before
			// FormTranslate sets their texts. The Load handler translates first and lays out last.
			this.UpdateLayout();
			this.FormTranslate();
			this.FormRequired();
			this.FormMaxLength();
			base.Refresh ();
		}

		private void comboBoxCountry_KeyUp(object sender, KeyEventArgs e)
		{
			// Return commits a keyboard choice. SelectionChangeCommitted only updates the country
			// while the list is dropped down, so this handler and the Leave handler cover
			// selections made in the closed box.
			if(sender.Equals(this.comboBoxCountry) && e.KeyCode == Keys.Return)
			{
				this.SetCurrentCountryID(this.comboBoxCountry.SelectedItem);
			}
		}

		private void comboBoxCountry_Leave(object sender, EventArgs e)
		{
			// Leaving the box also commits the selected entry; with nothing selected, the stored
			// country is kept.
			if(sender.Equals(this.comboBoxCountry))
			{
				this.SetCurrentCountryID(this.comboBoxCountry.SelectedItem);
			}
		}

		private void FillCountries(ComboBox countryComboBox)
		{
			// The box is emptied before filling, so a second call does not duplicate entries.
			// DisplayMember makes each item show its DisplayName while the item itself stays a
			// RegionInfo, which SelectCountryItem and the validators rely on.
			countryComboBox.Text = "";
			countryComboBox.Items.Clear();
			countryComboBox.DisplayMember = "DisplayName";

			foreach(RegionInfo ri in AvailableCountries())
			{
				countryComboBox.Items.Add(ri);
			}
		}

		/// <summary>
		/// Takes the current overall validation status into account and returns
		/// a new validation status if an error occured.
		/// </summary>
		/// <param name="newStatus">the new validity status</param>
		/// <param name="currentStatus">the past validity status</param>
		/// <returns>The ValidStatus which is of the highest level</returns>
		private ValidStatus GetoverallStatus(ValidStatus newStatus, ValidStatus currentStatus)
		{
			// Picks the status with the greater underlying enum value. ControlValuesValid
			// therefore ends with the highest status across all fields, whatever order they are
			// checked in.
			if(newStatus > currentStatus)
			{
				return newStatus;
			}

			return currentStatus;
		}

		private void InitCountrySettings()
		{
			this.FillCountries(this.comboBoxCountry);
		}

		private void OBAddress_Load(object sender, EventArgs e)
		{
			// Texts, required markers and length limits are applied before the layout, so the
			// first layout already sees the final label texts when it measures them.
			this.FormTranslate();
			this.FormRequired();
			this.FormMaxLength();
			this.UpdateLayout();
		}

		/// <summary>
		/// Method which forwards all event handlers for a CountryChanged event.
		/// </summary>
		/// <param name="e">An instance of the class OBCommon.CountryChangedEventArgs 
		/// which provides some common information regarding the event.
		/// </param>
		private void OnCountryChanged(CountryChangedEventArgs e)
		{
			// Raised only from SetCurrentCountryID, after localCountryID already holds the new
			// code.
			if(this.CountryChangedHandler != null)
			{
				this.CountryChangedHandler(this, e);
			}
		}

		private void OnValueChanged()
		{
			// Handlers receive this control as sender, not the record, together with a fresh
			// EventArgs.
			if(this.ValueChangedHandler != null)
			{
				this.ValueChangedHandler(this, new System.EventArgs());
			}
		}

		/// <summary>
		/// Selects the country in the combo box given a twoLetterIsoRegionName.
		/// </summary>
		/// <param name="countryID">A the two letter iso region name to select</param>
		private void SelectCountryItem(string countryID)
		{
			// Linear scan comparing each entry's two-letter code case-insensitively; the first
			// match is selected and the method returns. Setting SelectedIndex from code does not
			// raise SelectionChangeCommitted, so no CountryChanged follows.
			for(int countryIndex = 0; countryIndex < this.comboBoxCountry.Items.Count; countryIndex++)
			{
				RegionInfo regionInfo = this.comboBoxCountry.Items[countryIndex] as RegionInfo;

				if(regionInfo != null && StrEq(regionInfo.TwoLetterISORegionName, countryID))
				{
					this.comboBoxCountry.SelectedIndex = countryIndex;
					return;
				}
			}

			this.comboBoxCountry.SelectedIndex = -1;
		}

		private void SetAddressCountry(IAddressDetails address)
		{
			// Copies the selected entry's code into the record and marks the record changed, but
			// only when it differs case-insensitively from the record's current country. With no
			// record, no selection or a non-RegionInfo item, nothing happens.
			if(address != null)
			{
				if(this.comboBoxCountry.SelectedItem != null)
				{
					RegionInfo regionToAdd = this.comboBoxCountry.SelectedItem as RegionInfo;

					if(regionToAdd != null && String.Compare(address.Country, regionToAdd.TwoLetterISORegionName, StringComparison.OrdinalIgnoreCase) != 0)
					{
						address.Country = ((RegionInfo) this.comboBoxCountry.SelectedItem).TwoLetterISORegionName;
						address.Changed = true;
					}
				}
			}
		}

		private void SetCurrentCountryID(object selectedItem)
		{
			// A null item (nothing selected) leaves the stored code as it is. The event fires only
			// when the code really changes, so repeated commits of the same entry from KeyUp,
			// Leave and SelectionChangeCommitted raise it once. The record is not touched here;
			// UpdateLocalAddress copies the country in when Address is read.
			if(selectedItem != null)
			{
				RegionInfo ri = selectedItem as RegionInfo;

				if(!StrEq(this.localCountryID, ri.TwoLetterISORegionName))
				{
					this.localCountryID = ri.TwoLetterISORegionName;

					this.OnCountryChanged(new CountryChangedEventArgs(this.localCountryID));
				}
			}
		}

		private bool ValidEmail(string email)
		{
			// The local part is either dot-separated runs of characters other than brackets,
			// backslash, dot, comma, semicolon, colon, whitespace, @ and quotes, or any quoted
			// text. The domain is either four 1–3 digit numbers in square brackets, or one or more
			// labels of letters, digits, hyphens and a few German letters, each followed by a dot
			// and ending in at least two letters. A domain with no dot after @ therefore fails.
			string expression =  "^(([^<>()[\\]\\\\.,;:\\s@\\\"]+(\\.[^<>()[\\]\\\\.,;:\\s@\\\"]+)*)|(\\\".+\\\"))" +
				"@((\\[[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}\\])|(([a-zA-Z\\-0-9üÜäÄöÖß]+\\.)+[a-zA-ZüÜäÄöÖß]{2,}))$";

			Regex rx = new Regex(expression);

			if(! rx.IsMatch(email))
			{
				return false;
			}

			return true;
		}


		/// <summary>
		/// This function will update the local MELTAZA.ELNOREN.Data.Address based on  
		/// changes to the form.
		/// </summary>
		/// <param name="sender">The object that has fired the event</param>
		/// <param name="e">The events arguments</param>
		public virtual void addressDetails_Changed(object sender, EventArgs e)
		{
			// Wired to TextChanged of all six text boxes. The sender picks which record field to
			// update, and only one of the checks can match. Values are trimmed and compared
			// case-insensitively, so changing only letter case or the surrounding spaces leaves
			// the record untouched. With no record bound, edits stay on screen only.
			if(this.localAddress != null)
			{
				try
				{
					if(sender.Equals(this.textBoxAddress) && !StrEq(this.localAddress.Address, this.textBoxAddress.Text.Trim()))
					{
						this.localAddress.Address = this.textBoxAddress.Text.Trim();
					}

					if(sender.Equals(this.textBoxCity) && !StrEq(this.localAddress.City, this.textBoxCity.Text.Trim()))
					{
						this.localAddress.City = this.textBoxCity.Text.Trim();
					}

					if(sender.Equals(this.textBoxEmail) && !StrEq(this.localAddress.Email, this.textBoxEmail.Text.Trim()))
					{
						this.localAddress.Email = this.textBoxEmail.Text.Trim();
					}

					if(sender.Equals(this.textBoxFax) && !StrEq(this.localAddress.Fax, this.textBoxFax.Text.Trim()))
					{
						this.localAddress.Fax = this.textBoxFax.Text.Trim();
					}

					if(sender.Equals(this.textBoxMobile) && !StrEq(this.localAddress.Mobile, this.textBoxMobile.Text.Trim()))
					{
						this.localAddress.Mobile = this.textBoxMobile.Text.Trim();
					}

					if(sender.Equals(this.textBoxPhone) && !StrEq(this.localAddress.Phone, this.textBoxPhone.Text.Trim()))
					{
						this.localAddress.Phone = this.textBoxPhone.Text.Trim();
					}
				}
				catch(FieldStringToLongExeption exc)
				{
					// A record setter that rejects an over-long value throws this exception. The
					// message replaces %characters% with the allowed length; for example, 100
					// gives "The max length for this field is 100!" with the default text.
					MessageBox.Show(this.Translation.ErrorStringLength.Replace("%characters%", exc.MaxFieldLength.ToString()));
				}
				finally
				{
					// Runs even after the message box. ValueChanged fires whenever the record's
					// Changed flag is set, including when an earlier edit had already set it.
					if(this.localAddress.Changed)
					{
						this.OnValueChanged();
					}
				}
			}
		}

		/// <summary>
		/// Takes everything on the screen and puts it into the given address.
		/// </summary>
		protected virtual void UpdateLocalAddress(IAddressDetails address)
		{
			// Unlike addressDetails_Changed, this writes every field without comparing first. If a
			// setter throws FieldStringToLongExeption here, nothing in this method catches it, so
			// the exception reaches whoever read Address.
			if(address != null)
			{
				// Change any bound data to the class
				address.Address = (this.textBoxAddress.Text).Trim();
				address.City = (this.textBoxCity.Text).Trim();
				address.Email = (this.textBoxEmail.Text).Trim();
				address.Fax = (this.textBoxFax.Text).Trim();
				address.Mobile = (this.textBoxMobile.Text).Trim();
				address.Phone = (this.textBoxPhone.Text).Trim();

				// Deal with the country separately.
				RegionInfo rui = this.comboBoxCountry.SelectedItem as RegionInfo;

				if(rui != null)
				{
					// The code is upper-cased before it is stored. With no selection, the record's
					// country is left as it was, so text typed into the combo box without picking
					// an entry is never saved.
					address.Country = rui.TwoLetterISORegionName.ToUpper();
				} 
			}
		}

		/// <summary>
		/// Return a list of regions suitable for a drop down list. This will not return any regions
		/// that are not full CultureInfo objects (such as Invariant).
		/// </summary>
		/// <returns></returns>
		public RegionInfo[] AvailableCountries()
		{
			// The specific cultures: the framework cultures less the neutral ones, which are skipped
			// below anyway (Mono lists no framework cultures).
			CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
			SortedList regions = new SortedList();

			RegionInfo ri;

			// Several specific cultures map to the same region, one per language used there.
			// Entries are therefore keyed by DisplayName, and only the first culture's region is
			// kept for each name.
			foreach(CultureInfo ci in cultures)
			{
				try
				{
					if(!ci.IsNeutralCulture && !ci.Equals(CultureInfo.InvariantCulture))
					{
						ri = new RegionInfo(ci.LCID);

						if(!regions.Contains(ri.DisplayName))
						{
							regions.Add(ri.DisplayName, ri);
						}
					}
				}
				catch(ArgumentException)
				{
					// The CultureInfo.GetCultures(...) method may return cultures
					// for which no RegionInfo can be created.
				}

			}

			// SortedList enumerates in key order, so the array comes out sorted by display name,
			// as compared by the default comparer.
			RegionInfo[] rtnRegions = new RegionInfo[regions.Count];

			int index = 0;

			foreach(DictionaryEntry entry in regions)
			{
				rtnRegions[index] = (RegionInfo) entry.Value;
				index++;
			}

			return rtnRegions;
		}

		public virtual void comboBoxCountry_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// The country is taken from the selection only while the list is open; a commit with
			// the list closed is left to the KeyUp and Leave handlers. ValueChanged here reflects
			// the record's Changed flag, which this handler does not set.
			if(sender.Equals(this.comboBoxCountry))
			{
				if(this.comboBoxCountry.DroppedDown)
				{
					this.SetCurrentCountryID(this.comboBoxCountry.SelectedItem);
				}

				if(this.localAddress != null && this.localAddress.Changed)
				{
					this.OnValueChanged();
				}
			}
		}

		public virtual ValidStatus ControlValuesValid(IInvalidElementCollection controls)
		{
			// Every validator runs without stopping at the first failure, so the collection gets
			// one entry per failing field and all of them can be marked at once. ValidateZip and
			// ValidateCountyState return VALID in this class and can be overridden by derived
			// controls.
			ValidStatus overallValid = ValidStatus.VALID;

			overallValid = this.GetoverallStatus(this.ValidateAddress(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidateZip(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidateCity(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidateCountyState(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidateCountry(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidatePhone(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidateMobile(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidateFax(controls), overallValid);
			overallValid = this.GetoverallStatus(this.ValidateEmail(controls), overallValid);

			return overallValid;
		}

		public ArrayList CountriesForInstallation() 
		{
			// Each entry is the two-letter code, a comma and the display name, in the same sorted
			// order as AvailableCountries.
			RegionInfo[] regions = this.AvailableCountries();
			ArrayList rtnCountries = new ArrayList();

			foreach(RegionInfo ri in regions)
			{
				string addCountry = ri.TwoLetterISORegionName + "," + ri.DisplayName;

				rtnCountries.Add(addCountry);
			}

			return rtnCountries;
		}

		/// <summary>
		/// Takes an MELTAZA.ELNOREN.Data.Address object and fills 
		/// the managed fields of the user control with the address.
		/// </summary>
		/// <param name="address"></param>
		public virtual void FillFields(IAddressDetails address)
		{
			// A null record leaves the control untouched. Each Text assignment fires TextChanged,
			// which writes back into the bound record when one is set.
			if(address != null)
			{
				this.textBoxAddress.Text = address.Address;
				this.textBoxCity.Text = address.City;
				this.textBoxEmail.Text = address.Email;
				this.textBoxFax.Text = address.Fax;
				this.textBoxMobile.Text = address.Mobile;
				this.textBoxPhone.Text = address.Phone;
				
				// A record without a country shows the control's own country.
				this.SelectCountryItem(String.IsNullOrEmpty(address.Country) ? this.localCountryID : address.Country);
			
				this.Refresh();
			}
		}

		#region Format
		public virtual void FormMaxLength()
		{
			// MaxLength limits typing and pasting only; text set from code, such as values loaded
			// by FillFields, can still be longer. The country combo box gets no limit.
			this.textBoxAddress.MaxLength = this.localOptions.MaxLengthAddress;
			this.textBoxCity.MaxLength = this.localOptions.MaxLengthCity;
			this.textBoxPhone.MaxLength = this.localOptions.MaxLengthPhone;
			this.textBoxMobile.MaxLength = this.localOptions.MaxLengthMobile;
			this.textBoxFax.MaxLength = this.localOptions.MaxLengthFax;
			this.textBoxEmail.MaxLength = this.localOptions.MaxLengthEmail;
			
		}

		/// <summary>
		/// Based on the required options for individual fields, this function
		/// will update the IU.
		/// </summary>
		public virtual void FormRequired()
		{
			// Markers follow the options directly. The Visible setters clear the option when a
			// line is hidden, so a hidden line's marker stays off unless the option is set again.
			this.labelRequiredAddress.Visible = this.localOptions.RequiredAddress;
			this.labelRequiredCity.Visible = this.localOptions.RequiredCity;
			this.labelRequiredCountry.Visible = this.localOptions.RequiredCountry;
			this.labelRequiredPhone.Visible = this.localOptions.RequiredPhone;
			this.labelRequiredMobile.Visible = this.localOptions.RequiredMobile;
			this.labelRequiredFax.Visible = this.localOptions.RequiredFax;
			this.labelRequiredEmail.Visible = this.localOptions.RequiredEmail;
		}

		/// <summary>
		/// Translates all labels on the forms.
		/// </summary>
		public virtual void FormTranslate()
		{
			// Only the seven label texts are set here. The translation's Zip and CountyState texts
			// are not used by this control, and its error texts are read later by the validators.
			this.labelAddress.Text = this.localTranslation.LabelAddress;
			this.labelCity.Text = this.localTranslation.LabelCity;
			this.labelCountry.Text = this.localTranslation.LabelCountry;
			this.labelPhone.Text = this.localTranslation.LabelPhone;
			this.labelMobile.Text = this.localTranslation.LabelMobile;
			this.labelFax.Text = this.localTranslation.LabelFax;
			this.labelEmail.Text = this.localTranslation.LabelEmail;
		}
		#endregion

		#region PositionControl
		public int PositionControl(Control myControl, int topPosition)
		{
			// Returns the control's Top after the assignment, so callers can use it as the base
			// for the next position.
			myControl.Top = topPosition;

			return myControl.Top;
		}
		#endregion

		public void SetFocusToCountry()
		{
			this.comboBoxCountry.Focus();
		}


		/// <summary>
		/// Lines up all visible components and labels. It then adjusts the size of 
		/// control to the contents.
		/// </summary>
		public virtual void UpdateLayout()
		{
			// While the control is hidden every line reads as hidden (Visible follows the parents),
			// which would shrink it to nothing: the layout waits for it to be shown (Load). Mono
			// refreshes every control of a window that a modal dialog disables, hidden tab pages too.
			if (!this.Visible)
			{
				return;
			}

			this.SuspendLayout();

			// Holds the top of the next line. At the end it is the height the control takes.
			int yPosition = 0;

			string[] addressOrder = this.AddressOrder;

			foreach(string currOrder in addressOrder)
			{		
				Control controlTextBox = null;
				Control controlRequired = null;
				Control controlLabel = null;

				// Only direct children are searched, which is why City is found through
				// paneltextCity rather than textBoxCity. With the standard names, each role
				// matches at most one control per line.
				foreach(Control myControl in Controls)
				{
					if(myControl.Name == "textBox" + currOrder ||
					   myControl.Name == "paneltext" + currOrder ||
					   myControl.Name == "comboBox" + currOrder )
					{
						controlTextBox = myControl;
					}

					if(myControl.Name == "label" + currOrder || 
					   myControl.Name == "panelLabel" + currOrder)
					{
						// AutoSize makes the label's width follow its text, so ArrangeTextboxes
						// can measure the widest label.
						controlLabel = myControl;
					    ((Label)controlLabel).AutoSize = true;
					}

					if(myControl.Name == "labelRequired" + currOrder)
					{
						controlRequired = myControl;
						((Label) controlRequired).AutoSize = true;
					}
				}

				// Lines whose input is missing or hidden are skipped entirely and add no height,
				// so hiding Fax closes the gap it would leave.
				if(controlTextBox != null && controlTextBox.Visible)
				{
					if(this.labelsAboveText)
					{			
						if(controlRequired != null)
						{
							controlRequired.Top = yPosition;
							controlRequired.Left = 0;
						}
				
						controlLabel.Top = yPosition;

						controlLabel.Left = controlRequired.Left + controlRequired.Width;

						// Every label is given the City box's height so that rows keep a uniform
						// label height.
						controlLabel.Height = this.textBoxCity.Height;

						// In this mode the input sits on its own row directly below the label.
						yPosition += controlLabel.Height;

						// position controls
						controlTextBox.Top = yPosition;
						controlTextBox.Left = 0;
					}
					else
					{
						if(controlRequired != null)
						{
							controlRequired.Top = yPosition;
							controlRequired.Left = 0;
						}

						controlLabel.Top = yPosition;
						controlLabel.Left = controlRequired.Left+controlRequired.Width;
						// Side by side, the label and input share one Top and the row advances by
						// the input's height only. The input's Left is set afterwards by
						// ArrangeTextboxes.
						controlTextBox.Top = yPosition;
					}

					// The marker is sent behind and the label and input are brought forward, so
					// where they overlap the input is drawn over the label and the label over the
					// marker.
					if(controlRequired != null)
						controlRequired.SendToBack();
					
					controlLabel.BringToFront();
					controlTextBox.BringToFront();

					// Worked example with labels above: if the label height comes to 20 and the
					// address box is 44 high, the address line takes 20 + 44 + 2, so the next
					// visible line starts at 66.
					yPosition += (controlTextBox.Height + this.distanceBetweenControls);
				}
			}

			// Inputs are moved horizontally only after every Top has been set, and the control is
			// then sized to the accumulated height.
			this.ArrangeTextboxes();

			// With every line hidden the height becomes 0.
			this.Height = yPosition;

			this.ResumeLayout();
		}

		#region Validate
		public virtual ValidStatus ValidateAddress(IInvalidElementCollection controls)
		{
			ValidStatus fieldValid = ValidStatus.VALID;

			// The first branch is taken whenever the box holds any text, required or not, and then
			// demands at least 4 characters, counting spaces and line breaks. For example, "ab"
			// yields ErrorAddress and INVALID_MANDATORY even for an optional field. Only an empty
			// box reaches the else branch, which reports RequiredAddress when the option is set.
			if(this.localOptions.RequiredAddress && this.textBoxAddress.TextLength > 0 || this.textBoxAddress.TextLength > 0)
			{
				if(this.textBoxAddress.TextLength < 4)
				{
					controls.AddInvalidElement(this.textBoxAddress, this.Translation.ErrorAddress);
					fieldValid = ValidStatus.INVALID_MANDATORY;
				}
			}
			else if(this.localOptions.RequiredAddress)
			{
				controls.AddInvalidElement(this.textBoxAddress, this.Translation.RequiredAddress);
				fieldValid = ValidStatus.INVALID_MANDATORY;
			}

			return fieldValid;
		}

		public virtual ValidStatus ValidateCity(IInvalidElementCollection controls)
		{
			ValidStatus fieldValid = ValidStatus.VALID;

			// Same rule as ValidateAddress with a minimum of 2 characters, so a one-letter city
			// fails with ErrorCity.
			if(this.localOptions.RequiredCity && this.textBoxCity.TextLength > 0 || this.textBoxCity.TextLength > 0)
			{
				if(this.textBoxCity.TextLength < 2)
				{
					controls.AddInvalidElement(this.textBoxCity, this.Translation.ErrorCity);
					fieldValid = ValidStatus.INVALID_MANDATORY;
				}
			}
			else if(this.localOptions.RequiredCity)
			{
				controls.AddInvalidElement(this.textBoxCity, this.Translation.RequiredCity);
				fieldValid = ValidStatus.INVALID_MANDATORY;
			}

			return fieldValid;
		}

		public virtual ValidStatus ValidateCountry(IInvalidElementCollection controls)
		{
			ValidStatus fieldValid = ValidStatus.VALID;

			// Checked only when required. A selection counts only if it is a RegionInfo from the
			// list, so text typed without picking an entry fails with ErrorCountry.
			if(this.localOptions.RequiredCountry)
			{
				RegionInfo ri = this.comboBoxCountry.SelectedItem as RegionInfo;

				if(ri != null)
				{
					fieldValid = ValidStatus.VALID;
				}
				else
				{
					fieldValid = ValidStatus.INVALID_MANDATORY;
					controls.AddInvalidElement(this.comboBoxCountry, this.Translation.ErrorCountry);
				}
			}

			return fieldValid;
		}

		/// <summary>
		/// Define the method to validate the falid value for the control CountyState
		/// </summary>
		/// <param name="controls">collection of errorcontrols</param>
		/// <returns>valid status</returns>
		public virtual ValidStatus ValidateCountyState(IInvalidElementCollection controls)
		{
			// Always VALID here; a derived control can override it to check its own line.
			ValidStatus fieldValid = ValidStatus.VALID;

			return fieldValid;

		}
		
		public virtual ValidStatus ValidateEmail(IInvalidElementCollection controls)
		{
			ValidStatus fieldValid = ValidStatus.VALID;

			// The length test uses the raw text while the pattern gets the trimmed text. A box of
			// only spaces therefore takes this branch and fails with ErrorEmail rather than
			// RequiredEmail.
			if(this.localOptions.RequiredEmail && this.textBoxEmail.TextLength > 0 || this.textBoxEmail.TextLength > 0)
			{
				if(!this.ValidEmail(this.textBoxEmail.Text.Trim()))
				{
					controls.AddInvalidElement(this.textBoxEmail, this.Translation.ErrorEmail);
					fieldValid = ValidStatus.INVALID_MANDATORY;
				}
			}
			else if(this.localOptions.RequiredEmail)
			{
				controls.AddInvalidElement(this.textBoxEmail, this.Translation.RequiredEmail);
				fieldValid = ValidStatus.INVALID_MANDATORY;
			}

			return fieldValid;
		}
		
		public virtual ValidStatus ValidateFax(IInvalidElementCollection controls)
		{
			ValidStatus fieldValid = ValidStatus.VALID;

			// Same 4-character minimum as the address, applied to the raw text; the characters
			// themselves are not checked.
			if(this.localOptions.RequiredFax && this.textBoxFax.TextLength > 0 || this.textBoxFax.TextLength > 0)
			{
				if(this.textBoxFax.TextLength < 4)
				{
					controls.AddInvalidElement(this.textBoxFax, this.Translation.ErrorFax);
					fieldValid = ValidStatus.INVALID_MANDATORY;
				}
			}
			else if(this.localOptions.RequiredFax)
			{
				controls.AddInvalidElement(this.textBoxFax, this.Translation.RequiredFax);
				fieldValid = ValidStatus.INVALID_MANDATORY;
			}

			return fieldValid;
		}
		
		public virtual ValidStatus ValidateMobile(IInvalidElementCollection controls)
		{
			ValidStatus fieldValid = ValidStatus.VALID;

			// Same 4-character minimum on the raw text as ValidateFax, reporting ErrorMobile or
			// RequiredMobile.
			if(this.localOptions.RequiredMobile && this.textBoxMobile.TextLength > 0 || this.textBoxMobile.TextLength > 0)
			{
				if(this.textBoxMobile.TextLength < 4)
				{
					controls.AddInvalidElement(this.textBoxMobile, this.Translation.ErrorMobile);
					fieldValid = ValidStatus.INVALID_MANDATORY;
				}
			}
			else if(this.localOptions.RequiredMobile)
			{
				controls.AddInvalidElement(this.textBoxMobile, this.Translation.RequiredMobile);
				fieldValid = ValidStatus.INVALID_MANDATORY;
			}

			return fieldValid;
		}
		
		public virtual ValidStatus ValidatePhone(IInvalidElementCollection controls)
		{
			ValidStatus fieldValid = ValidStatus.VALID;

			// Same 4-character minimum on the raw text as ValidateFax, reporting ErrorPhone or
			// RequiredPhone.
			if(this.localOptions.RequiredPhone && this.textBoxPhone.TextLength > 0 || this.textBoxPhone.TextLength > 0)
			{
				if(this.textBoxPhone.TextLength < 4)
				{
					controls.AddInvalidElement(this.textBoxPhone, this.Translation.ErrorPhone);
					fieldValid = ValidStatus.INVALID_MANDATORY;
				}
			}
			else if(this.localOptions.RequiredPhone)
			{
				controls.AddInvalidElement(this.textBoxPhone, this.Translation.RequiredPhone);
				fieldValid = ValidStatus.INVALID_MANDATORY;
			}

			return fieldValid;
		}

		public virtual ValidStatus ValidateZip(IInvalidElementCollection controls)
		{
			// Always VALID here; a derived control can override it to check its own line.
			ValidStatus fieldValid = ValidStatus.VALID;


			return fieldValid;
		}
		#endregion

		/// <summary>
		/// If the labels should appear beside the text instead of above
		/// the text, this function allineats the textboxes.
		/// </summary>
		protected void ArrangeTextboxes()
		{
			// Stays 0 when labels are above, which places every input at x = 8.
			int maxLabelRight = 0;

			// If we're above them, the don't care.  Otherwise, line up all text boxes to the far right
			if(!this.labelsAboveText)
			{
				// Find the rightern most element
				foreach(Control myComp in this.Controls)
				{
					// Every Label child counts, including the red markers and labels of hidden
					// lines, so the widest label anywhere sets the column for all inputs.
					if(myComp is Label)
					{
						((Label)myComp).AutoSize = true;
						if((myComp.Left + myComp.Width) > maxLabelRight)
						{
							maxLabelRight = myComp.Left + myComp.Width;
						}
					}
				}


			}

			foreach(Control myComp in this.Controls)
			{
				// Adjust text boxes so everything is aligned
				if(myComp is TextBox || myComp is Panel || myComp is ComboBox)
				{
					// Anchoring to Top|Left first lets Left and Width be set as plain values.
					// Adding Right afterwards records the current right margin
					// (distanceBetweenControls), so the inputs stretch when the control is
					// resized. With a width of 216 and labels above, each input gets Left 8 and
					// Width 216 - 2 - 8 = 206.
					myComp.Anchor = AnchorStyles.Top | AnchorStyles.Left;

					myComp.Left = maxLabelRight + 8;
					myComp.Width = this.Width - this.distanceBetweenControls - myComp.Left;
					myComp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				}

			}
		}

		protected override void Dispose( bool disposing )
		{
			// The flag makes a second Dispose call skip the cleanup, while base.Dispose still runs
			// each time. The bound record is only dereferenced, not disposed.
			if( !this.disposed )
			{
				if( disposing )
				{
					if(this.components != null)
					{
						this.components.Dispose();
					}

					if(this.localAddress != null)
					{
						this.localAddress = null;
					}
				}
				this.disposed = true;
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelAddress = new System.Windows.Forms.Label();
			this.textBoxCity = new System.Windows.Forms.TextBox();
			this.textBoxPhone = new System.Windows.Forms.TextBox();
			this.labelPhone = new System.Windows.Forms.Label();
			this.textBoxFax = new System.Windows.Forms.TextBox();
			this.labelFax = new System.Windows.Forms.Label();
			this.textBoxMobile = new System.Windows.Forms.TextBox();
			this.labelMobile = new System.Windows.Forms.Label();
			this.textBoxEmail = new System.Windows.Forms.TextBox();
			this.labelEmail = new System.Windows.Forms.Label();
			this.labelRequiredAddress = new System.Windows.Forms.Label();
			this.labelRequiredCity = new System.Windows.Forms.Label();
			this.labelRequiredPhone = new System.Windows.Forms.Label();
			this.labelRequiredMobile = new System.Windows.Forms.Label();
			this.labelRequiredFax = new System.Windows.Forms.Label();
			this.textBoxAddress = new System.Windows.Forms.TextBox();
			this.labelRequiredEmail = new System.Windows.Forms.Label();
			this.paneltextCity = new System.Windows.Forms.Panel();
			this.labelCity = new System.Windows.Forms.Label();
			this.comboBoxCountry = new System.Windows.Forms.ComboBox();
			this.labelCountry = new System.Windows.Forms.Label();
			this.labelRequiredCountry = new System.Windows.Forms.Label();
			this.paneltextCity.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelAddress
			// 
			this.labelAddress.Location = new System.Drawing.Point(24, 8);
			this.labelAddress.Name = "labelAddress";
			this.labelAddress.Size = new System.Drawing.Size(88, 16);
			this.labelAddress.TabIndex = 0;
			this.labelAddress.Text = "Address";
			this.labelAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxCity
			// 
			this.textBoxCity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBoxCity.Location = new System.Drawing.Point(0, 0);
			this.textBoxCity.Name = "textBoxCity";
			this.textBoxCity.Size = new System.Drawing.Size(200, 20);
			this.textBoxCity.TabIndex = 0;
			this.textBoxCity.TextChanged += new System.EventHandler(this.addressDetails_Changed);
			// 
			// textBoxPhone
			// 
			this.textBoxPhone.Location = new System.Drawing.Point(8, 176);
			this.textBoxPhone.Name = "textBoxPhone";
			this.textBoxPhone.Size = new System.Drawing.Size(200, 20);
			this.textBoxPhone.TabIndex = 6;
			this.textBoxPhone.TextChanged += new System.EventHandler(this.addressDetails_Changed);
			// 
			// labelPhone
			// 
			this.labelPhone.Location = new System.Drawing.Point(24, 160);
			this.labelPhone.Name = "labelPhone";
			this.labelPhone.Size = new System.Drawing.Size(88, 16);
			this.labelPhone.TabIndex = 6;
			this.labelPhone.Text = "Phone";
			this.labelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxFax
			// 
			this.textBoxFax.Location = new System.Drawing.Point(8, 256);
			this.textBoxFax.Name = "textBoxFax";
			this.textBoxFax.Size = new System.Drawing.Size(200, 20);
			this.textBoxFax.TabIndex = 10;
			this.textBoxFax.TextChanged += new System.EventHandler(this.addressDetails_Changed);
			// 
			// labelFax
			// 
			this.labelFax.Location = new System.Drawing.Point(24, 240);
			this.labelFax.Name = "labelFax";
			this.labelFax.Size = new System.Drawing.Size(88, 16);
			this.labelFax.TabIndex = 12;
			this.labelFax.Text = "Fax";
			this.labelFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxMobile
			// 
			this.textBoxMobile.Location = new System.Drawing.Point(8, 216);
			this.textBoxMobile.Name = "textBoxMobile";
			this.textBoxMobile.Size = new System.Drawing.Size(200, 20);
			this.textBoxMobile.TabIndex = 8;
			this.textBoxMobile.TextChanged += new System.EventHandler(this.addressDetails_Changed);
			// 
			// labelMobile
			// 
			this.labelMobile.Location = new System.Drawing.Point(24, 200);
			this.labelMobile.Name = "labelMobile";
			this.labelMobile.Size = new System.Drawing.Size(88, 16);
			this.labelMobile.TabIndex = 9;
			this.labelMobile.Text = "Mobile";
			this.labelMobile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// textBoxEmail
			// 
			this.textBoxEmail.Location = new System.Drawing.Point(8, 296);
			this.textBoxEmail.Name = "textBoxEmail";
			this.textBoxEmail.Size = new System.Drawing.Size(200, 20);
			this.textBoxEmail.TabIndex = 12;
			this.textBoxEmail.TextChanged += new System.EventHandler(this.addressDetails_Changed);
			// 
			// labelEmail
			// 
			this.labelEmail.Location = new System.Drawing.Point(24, 280);
			this.labelEmail.Name = "labelEmail";
			this.labelEmail.Size = new System.Drawing.Size(88, 16);
			this.labelEmail.TabIndex = 15;
			this.labelEmail.Text = "Email";
			this.labelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRequiredAddress
			// 
			this.labelRequiredAddress.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredAddress.Location = new System.Drawing.Point(8, 8);
			this.labelRequiredAddress.Name = "labelRequiredAddress";
			this.labelRequiredAddress.Size = new System.Drawing.Size(16, 16);
			this.labelRequiredAddress.TabIndex = 0;
			this.labelRequiredAddress.Text = "*";
			// 
			// labelRequiredCity
			// 
			this.labelRequiredCity.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredCity.Location = new System.Drawing.Point(8, 72);
			this.labelRequiredCity.Name = "labelRequiredCity";
			this.labelRequiredCity.Size = new System.Drawing.Size(16, 16);
			this.labelRequiredCity.TabIndex = 2;
			this.labelRequiredCity.Text = "*";
			// 
			// labelRequiredPhone
			// 
			this.labelRequiredPhone.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredPhone.Location = new System.Drawing.Point(8, 160);
			this.labelRequiredPhone.Name = "labelRequiredPhone";
			this.labelRequiredPhone.Size = new System.Drawing.Size(16, 16);
			this.labelRequiredPhone.TabIndex = 5;
			this.labelRequiredPhone.Text = "*";
			// 
			// labelRequiredMobile
			// 
			this.labelRequiredMobile.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredMobile.Location = new System.Drawing.Point(8, 200);
			this.labelRequiredMobile.Name = "labelRequiredMobile";
			this.labelRequiredMobile.Size = new System.Drawing.Size(16, 16);
			this.labelRequiredMobile.TabIndex = 7;
			this.labelRequiredMobile.Text = "*";
			// 
			// labelRequiredFax
			// 
			this.labelRequiredFax.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredFax.Location = new System.Drawing.Point(8, 240);
			this.labelRequiredFax.Name = "labelRequiredFax";
			this.labelRequiredFax.Size = new System.Drawing.Size(16, 16);
			this.labelRequiredFax.TabIndex = 9;
			this.labelRequiredFax.Text = "*";
			// 
			// textBoxAddress
			// 
			this.textBoxAddress.AcceptsReturn = true;
			this.textBoxAddress.Location = new System.Drawing.Point(8, 24);
			this.textBoxAddress.Multiline = true;
			this.textBoxAddress.Name = "textBoxAddress";
			this.textBoxAddress.Size = new System.Drawing.Size(200, 44);
			this.textBoxAddress.TabIndex = 1;
			this.textBoxAddress.TextChanged += new System.EventHandler(this.addressDetails_Changed);
			// 
			// labelRequiredEmail
			// 
			this.labelRequiredEmail.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredEmail.Location = new System.Drawing.Point(8, 280);
			this.labelRequiredEmail.Name = "labelRequiredEmail";
			this.labelRequiredEmail.Size = new System.Drawing.Size(16, 16);
			this.labelRequiredEmail.TabIndex = 11;
			this.labelRequiredEmail.Text = "*";
			// 
			// paneltextCity
			// 
			this.paneltextCity.Controls.Add(this.textBoxCity);
			this.paneltextCity.Location = new System.Drawing.Point(8, 88);
			this.paneltextCity.Name = "paneltextCity";
			this.paneltextCity.Size = new System.Drawing.Size(200, 21);
			this.paneltextCity.TabIndex = 18;
			// 
			// labelCity
			// 
			this.labelCity.Location = new System.Drawing.Point(24, 72);
			this.labelCity.Name = "labelCity";
			this.labelCity.Size = new System.Drawing.Size(88, 12);
			this.labelCity.TabIndex = 22;
			this.labelCity.Text = "City";
			this.labelCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// comboBoxCountry
			// 
			this.comboBoxCountry.Location = new System.Drawing.Point(8, 136);
			this.comboBoxCountry.Name = "comboBoxCountry";
			this.comboBoxCountry.Size = new System.Drawing.Size(200, 21);
			this.comboBoxCountry.TabIndex = 4;
			this.comboBoxCountry.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCountry_SelectionChangeCommitted);
			this.comboBoxCountry.Leave += new System.EventHandler(this.comboBoxCountry_Leave);
			this.comboBoxCountry.KeyUp += new System.Windows.Forms.KeyEventHandler(this.comboBoxCountry_KeyUp);
			// 
			// labelCountry
			// 
			this.labelCountry.Location = new System.Drawing.Point(24, 120);
			this.labelCountry.Name = "labelCountry";
			this.labelCountry.Size = new System.Drawing.Size(80, 16);
			this.labelCountry.TabIndex = 24;
			this.labelCountry.Text = "Country";
			this.labelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelRequiredCountry
			// 
			this.labelRequiredCountry.ForeColor = System.Drawing.Color.Red;
			this.labelRequiredCountry.Location = new System.Drawing.Point(8, 120);
			this.labelRequiredCountry.Name = "labelRequiredCountry";
			this.labelRequiredCountry.Size = new System.Drawing.Size(16, 16);
			this.labelRequiredCountry.TabIndex = 3;
			this.labelRequiredCountry.Text = "*";
			// 
			// OBAddress
			// 
			this.Controls.Add(this.labelRequiredCountry);
			this.Controls.Add(this.comboBoxCountry);
			this.Controls.Add(this.labelCity);
			this.Controls.Add(this.paneltextCity);
			this.Controls.Add(this.labelRequiredEmail);
			this.Controls.Add(this.textBoxAddress);
			this.Controls.Add(this.labelRequiredFax);
			this.Controls.Add(this.labelRequiredMobile);
			this.Controls.Add(this.labelRequiredPhone);
			this.Controls.Add(this.labelRequiredAddress);
			this.Controls.Add(this.textBoxEmail);
			this.Controls.Add(this.labelEmail);
			this.Controls.Add(this.textBoxMobile);
			this.Controls.Add(this.labelMobile);
			this.Controls.Add(this.textBoxFax);
			this.Controls.Add(this.labelFax);
			this.Controls.Add(this.textBoxPhone);
			this.Controls.Add(this.labelPhone);
			this.Controls.Add(this.labelAddress);
			this.Controls.Add(this.labelRequiredCity);
			this.Controls.Add(this.labelCountry);
			this.Name = "OBAddress";
			this.Size = new System.Drawing.Size(216, 320);
			this.Load += new System.EventHandler(this.OBAddress_Load);
			this.paneltextCity.ResumeLayout(false);
			this.paneltextCity.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Plain holder for the user-visible texts, with English defaults from the field
		/// initialisers below. FormTranslate reads the label texts, and the Validate methods read
		/// the error and required texts each time they run.
		/// </summary>
		public class AddressTranslation
		{
			public string LabelAddress
			{
				set
				{
					this.localLabelAddress = value;
				}
				get
				{
					return this.localLabelAddress;
				}
			}
			public string LabelCity
			{
				set
				{
					this.localLabelCity = value;
				}
				get
				{
					return this.localLabelCity;
				}
			}
			public string LabelCountry
			{
				set
				{
					this.localLabelCountry = value;
				}
				get
				{
					return this.localLabelCountry;
				}
			}
			public string LabelPhone
			{
				set
				{
					this.localLabelPhone = value;
				}
				get
				{
					return this.localLabelPhone;
				}
			}
			public string LabelMobile
			{
				set
				{
					this.localLabelMobile = value;
				}
				get
				{
					return this.localLabelMobile;
				}
			}
			public string LabelFax
			{
				set
				{
					this.localLabelFax = value;
				}
				get
				{
					return this.localLabelFax;
				}
			}
			public string LabelEmail
			{
				set
				{
					this.localLabelEmail = value;
				}
				get
				{
					return this.localLabelEmail;
				}
			}
			/// <summary>
			/// The Zip and CountyState texts are not read anywhere in OBAddress itself.
			/// </summary>
			public string LabelZip
			{
				set
				{
					this.localLabelZip = value;
				}
				get
				{
					return this.localLabelZip;
				}
			}
			public string LabelCountyState
			{
				set
				{
					this.localLabelCountyState = value;
				}
				get
				{
					return this.localLabelCountyState;
				}
			}
			public string ErrorAddress
			{
				set
				{
					this.localErrorAddress = value;
				}
				get
				{
					return this.localErrorAddress;
				}
			}
			public string ErrorCity
			{
				set
				{
					this.localErrorCity = value;
				}
				get
				{
					return this.localErrorCity;
				}
			}
			public string ErrorCountry
			{
				set
				{
					this.localErrorCountry = value;
				}
				get
				{
					return this.localErrorCountry;
				}
			}
			public string ErrorPhone
			{
				set
				{
					this.localErrorPhone = value;
				}
				get
				{
					return this.localErrorPhone;
				}
			}
			public string ErrorMobile
			{
				set
				{
					this.localErrorMobile = value;
				}
				get
				{
					return this.localErrorMobile;
				}
			}
			public string ErrorFax
			{
				set
				{
					this.localErrorFax = value;
				}
				get
				{
					return this.localErrorFax;
				}
			}
			public string ErrorEmail
			{
				set
				{
					this.localErrorEmail = value;
				}
				get
				{
					return this.localErrorEmail;
				}
			}
			public string ErrorZip
			{
				set
				{
					this.localErrorZip = value;
				}
				get
				{
					return this.localErrorZip;
				}
			}
			public string ErrorCountyState
			{
				set
				{
					this.localErrorCountyState = value;
				}
				get
				{
					return this.localErrorCountyState;
				}
			}
			public string ErrorStringLength
			{
				set
				{
					this.localErrorStringLength = value;
				}
				get
				{
					return this.localErrorStringLength;
				}
			}
			public string RequiredAddress
			{
				set
				{
					this.localRequiredAddress = value;
				}
				get
				{
					return this.localRequiredAddress;
				}
			}
			public string RequiredCity
			{
				set
				{
					this.localRequiredCity = value;
				}
				get
				{
					return this.localRequiredCity;
				}
			}
			public string RequiredCountry
			{
				set
				{
					this.localRequiredCountry = value;
				}
				get
				{
					return this.localRequiredCountry;
				}
			}
			public string RequiredPhone
			{
				set
				{
					this.localRequiredPhone = value;
				}
				get
				{
					return this.localRequiredPhone;
				}
			}
			public string RequiredMobile
			{
				set
				{
					this.localRequiredMobile = value;
				}
				get
				{
					return this.localRequiredMobile;
				}
			}
			public string RequiredFax
			{
				set
				{
					this.localRequiredFax = value;
				}
				get
				{
					return this.localRequiredFax;
				}
			}
			public string RequiredEmail
			{
				set
				{
					this.localRequiredEmail = value;
				}
				get
				{
					return this.localRequiredEmail;
				}
			}
			public string RequiredZip
			{
				set
				{
					this.localRequiredZip = value;
				}
				get
				{
					return this.localRequiredZip;
				}
			}
			public string RequiredCountyState
			{
				set
				{
					this.localRequiredCountyState = value;
				}
				get
				{
					return this.localRequiredCountyState;
				}
			}

			/// <summary>
			/// ErrorStringLength keeps the %characters% placeholder that addressDetails_Changed
			/// replaces with the allowed length; a replacement text without it shows no number.
			/// </summary>
			private string localLabelAddress = "Address";
			private string localLabelCity = "City";
			private string localLabelCountry = "Country";
			private string localLabelPhone = "Phone";
			private string localLabelMobile = "Mobile";
			private string localLabelFax = "Fax";
			private string localLabelEmail = "Email";
			private string localLabelZip = "Zip";
			private string localLabelCountyState = "County/ State";
			private string localErrorAddress = "Please enter a valid address";
			private string localErrorCity = "Please enter a valid city";
			private string localErrorCountry = "Please select a country";
			private string localErrorPhone = "Please enter a valid phone number";
			private string localErrorMobile = "Please enter a valid mobile number";
			private string localErrorFax = "Please enter a valid fax number";
			private string localErrorEmail = "Please enter a valid email address";
			private string localErrorZip = "Please enter a valid zip code";
			private string localErrorCountyState = "Please enter a valid county/ state";
			private string localErrorStringLength = "The max length for this field is %characters%!";
			private string localRequiredAddress = "An address is required";
			private string localRequiredCity = "A city is required";
			private string localRequiredCountry = "A country is required";
			private string localRequiredPhone = "A phone number is required";
			private string localRequiredMobile = "A mobile number is required";
			private string localRequiredFax = "A fax number is required";
			private string localRequiredEmail = "An Email address is required";
			private string localRequiredZip = "A zip code is required";
			private string localRequiredCountyState = "A county/ state is required";

			public AddressTranslation()
			{

			}
		}

		/// <summary>
		/// Per-field settings: every Required flag defaults to false and every maximum length
		/// defaults to 100 characters. OBAddress reads them in FormRequired, FormMaxLength and the
		/// Validate methods. Its Visible setters clear a Required flag when a line is hidden.
		/// </summary>
		public class AddressOptions
		{
			private bool localRequiredAddress;
			private bool localRequiredCity;
			private bool localRequiredCountry;
			private bool localRequiredPhone;
			private bool localRequiredMobile;
			private bool localRequiredFax;
			private bool localRequiredEmail;
			private bool localRequiredZip;
			private bool localRequiredCountyState;
			/// <summary>
			/// Copied unchanged into TextBox.MaxLength by FormMaxLength. The Zip and CountyState
			/// lengths are not applied by OBAddress itself.
			/// </summary>
			private int localMaxLengthAddress = 100;
			private int localMaxLengthCity = 100;
			private int localMaxLengthPhone = 100;
			private int localMaxLengthMobile = 100;
			private int localMaxLengthFax = 100;
			private int localMaxLengthEmail = 100;
			private int localMaxLengthZip = 100;
			private int localMaxLengthCountyState = 100;



			public bool RequiredAddress
			{
				set
				{
					this.localRequiredAddress = value;
				}
				get
				{
					return this.localRequiredAddress;
				}
			}
			public bool RequiredCity
			{
				set
				{
					this.localRequiredCity = value;
				}
				get
				{
					return this.localRequiredCity;
				}
			}
			public bool RequiredCountry
			{
				set
				{
					this.localRequiredCountry = value;
				}
				get
				{
					return this.localRequiredCountry;
				}
			}
			public bool RequiredPhone
			{
				set
				{
					this.localRequiredPhone = value;
				}
				get
				{
					return this.localRequiredPhone;
				}
			}
			public bool RequiredMobile
			{
				set
				{
					this.localRequiredMobile = value;
				}
				get
				{
					return this.localRequiredMobile;
				}
			}
			public bool RequiredFax
			{
				set
				{
					this.localRequiredFax = value;
				}
				get
				{
					return this.localRequiredFax;
				}
			}
			public bool RequiredEmail
			{
				set
				{
					this.localRequiredEmail = value;
				}
				get
				{
					return this.localRequiredEmail;
				}
			}
			public bool RequiredZip
			{
				set
				{
					this.localRequiredZip = value;
				}
				get
				{
					return this.localRequiredZip;
				}
			}
			public bool RequiredCountyState
			{
				set
				{
					this.localRequiredCountyState = value;
				}
				get
				{
					return this.localRequiredCountyState;
				}
			}
			public int MaxLengthAddress
			{
				set
				{
					this.localMaxLengthAddress = value;
				}
				get
				{
					return this.localMaxLengthAddress;
				}
			}
			
			public int MaxLengthCity
			{
				set
				{
					this.localMaxLengthCity = value;
				}
				get
				{
					return this.localMaxLengthCity;
				}
			}
			public int MaxLengthPhone
			{
				set
				{
					this.localMaxLengthPhone = value;
				}
				get
				{
					return this.localMaxLengthPhone;
				}
			}
			public int MaxLengthMobile
			{
				set
				{
					this.localMaxLengthMobile = value;
				}
				get
				{
					return this.localMaxLengthMobile;
				}
			}
			public int MaxLengthFax
			{
				set
				{
					this.localMaxLengthFax = value;
				}
				get
				{
					return this.localMaxLengthFax;
				}
			}
			public int MaxLengthEmail
			{
				set
				{
					this.localMaxLengthEmail = value;
				}
				get
				{
					return this.localMaxLengthEmail;
				}
			}
			public int MaxLengthZip
			{
				set
				{
					this.localMaxLengthZip = value;
				}
				get
				{
					return this.localMaxLengthZip;
				}
			}
			public int MaxLengthCountyState
			{
				set
				{
					this.localMaxLengthCountyState = value;
				}
				get
				{
					return this.localMaxLengthCountyState;
				}
			}

			public AddressOptions()
			{

			}
		}
	}
}
