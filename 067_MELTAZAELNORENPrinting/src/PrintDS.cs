using System;
using System.Collections;
using System.Reflection;
using MELTAZA.ELNOREN;
using MELTAZA.ELNOREN.Tools;
using MELTAZA.ELNOREN.Data;
using MELTAZA.ELNOREN.Applications;
using System.IO;

namespace MELTAZA.ELNOREN.Printing
{
	/// <summary>
	/// Produces the four header and footer bands of a printout: one header and one footer for the
	/// first page, and one of each for later pages. Each band is built in a scratch report named
	/// "Temp" from a template, then copied into its own named base report. Fill the settable
	/// properties (address details, printout type, custom logo and footer) before calling
	/// PrepareReports, because they are only read while the bands are built.
	/// </summary>
	public class PrintDS : PrintGenerator
	{
		#region Memvar's

		private ReportDetails firstPageHeader;
		private ReportDetails firstPageFooter;
		private ReportDetails followingPageHeader;
		private ReportDetails followingPageFooter;

		private IProcessing reportPrinter;

		/// <summary>
		/// Object that will allow access to the translated text for orders
		/// </summary>
		private MELTAZA.ELNOREN.Data.OBTranslation obTranslation;

		//custom data to appear on the footer
		private string customFooter;

		private System.Drawing.Image customLogo;

		private PrintoutType printoutType;

		private MELTAZA.ELNOREN.Data.IAddressDetails patientAddressDetails;
		private MELTAZA.ELNOREN.Data.IAddressDetails companyAddressDetails;
		private MELTAZA.ELNOREN.Data.IAddressDetails shippingAddressDetails;
        #endregion

        /// <summary>
        /// Construct the generator by loading the translations and prepairing the reports
        /// </summary>
        /// <param name="language">The translation to load as a language abrevication</param>
        public PrintDS( string language ) : base( language )
		{
			//Load the translation that is used for all titles atc. in the orders reports
			this.obTranslation = new MELTAZA.ELNOREN.Data.OBTranslation( GetFixedDataItemPath( "DataStationText.dat", false ), this.Language, true );
		}

        /// <summary>
        /// Create and prepare the two reports and any header and footer bands.
        /// For a full OBED v3 install the header and footer are the same for both reports.
		/// For an OB Metrix standalone Data Station the header is different for the first 
		/// report which contains the patient details but not for subsequent reports.
        /// </summary>
        /// <returns>Generic Arraylist containing details of the generated reports</returns>
        public override ArrayList PrepareReports()
		{
			// Every Prepare method writes through reportPrinter, so this assignment has to happen
			// before any of them runs.
			reportPrinter = whichARPrintReport;

			//create the base reports
			reportPrinter.ReportCreate( "DSFirstPageHeader" );
			reportPrinter.ReportCreate( "DSFirstPageFooter" );
			reportPrinter.ReportCreate( "DSFollowingPageHeader" );
			reportPrinter.ReportCreate( "DSFollowingPageFooter" );

			// The order matters only because each step creates, fills and deletes the single
			// "Temp" report. A step that skipped its delete would leave "Temp" behind for the next
			// step's ReportCreate.
			PrepareFirstPageHeader();
			PrepareFirstPageFooter();
			PrepareFollowingPageHeader();
			PrepareFollowingPageFooter();

			return generatedReports;
		}

		/// <summary>
		/// Fills the captions of the company-details header template. It must run after that
		/// template has been opened into the current report.
		/// </summary>
		private void PrepareCompanyDescriptiveLabels()
		{
			//patient data
			reportPrinter.LabelTextReplace("lblPatientData", obTranslation.GetTranslation(20000));
			reportPrinter.LabelTextReplace("lblLastName", obTranslation.GetTranslation(21101));
			reportPrinter.LabelTextReplace("lblFirstName", obTranslation.GetTranslation(21102));
			reportPrinter.LabelTextReplace("lblDateOfBirth", obTranslation.GetTranslation(21103));
			reportPrinter.LabelTextReplace("lblGender", obTranslation.GetTranslation(21116));
			reportPrinter.LabelTextReplace("lblPatientReference", obTranslation.GetTranslation(21106));		//Provider ID CO815 Added

			reportPrinter.LabelTextReplace("CustomersJobReference", obTranslation.GetTranslation(21111));

			reportPrinter.LabelTextReplace("lblStreet", obTranslation.GetTranslation(30000));
			reportPrinter.LabelTextReplace("lblPostCodePlusWhatever", obTranslation.GetTranslation(30002));
			reportPrinter.LabelTextReplace("lblCountry", obTranslation.GetTranslation(30004));

			//Customer data
			reportPrinter.LabelTextReplace("lblCompanyData", obTranslation.GetTranslation(11002));
			reportPrinter.LabelTextReplace("lblDate", obTranslation.GetTranslation(21113));
			reportPrinter.LabelTextReplace("lblCompanyName", obTranslation.GetTranslation(11100));
			reportPrinter.LabelTextReplace("lblCustomerNumber", obTranslation.GetTranslation(11101));
			reportPrinter.LabelTextReplace("lblPhone", obTranslation.GetTranslation(30005));
			reportPrinter.LabelTextReplace("lblFax", obTranslation.GetTranslation(30007));
			reportPrinter.LabelTextReplace("lblEmail", obTranslation.GetTranslation(30008));
			reportPrinter.LabelTextReplace("lblContact", obTranslation.GetTranslation(12002));

		}

		/// <summary>
		/// Fills the values of the company-details header. When the printout type is not Final,
		/// confidential fields are hidden rather than filled.
		/// </summary>
		private void PrepareCompanyValueLabels()
		{
			reportPrinter.LabelTextReplace("ValueCustomersJobReference", Convert.ToString(DataBlob.GetParentValue( ParentDataLevel.JobLevel, "CustomersJobRef")));

			DateTime dtSaved = (DateTime)DataBlob.GetParentValue( ParentDataLevel.JobLevel, "DateSaved", DateTime.MinValue );
			// Both 1 Jan 1850 and DateTime.MinValue count as "never saved", and today's date is
			// printed in their place.
			if (dtSaved != new DateTime(1850,1,1) && dtSaved != DateTime.MinValue)
			{
				reportPrinter.LabelTextReplace( "ValueDateModified", dtSaved.ToShortDateString() );
			}
			else
			{
				reportPrinter.LabelTextReplace( "ValueDateModified", DateTime.Now.ToShortDateString() );
			}
			
			reportPrinter.LabelTextReplace("lblApplicationName", Convert.ToString( DataBlob.GetJobValue( "ApplicationName", "Data Station" )));

			// Types other than Final, TrainingFile and DeliveryConfirm print an empty type
			// caption.
			if (printoutType==PrintoutType.Final)
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19004 ) );
			}
			else if(printoutType==PrintoutType.TrainingFile)
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19003 ) );
			}
			else if(printoutType==PrintoutType.DeliveryConfirm)
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19005 ) );
			}
			else
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", "" );
			}
			
			//Patient data(personal info)
			reportPrinter.LabelTextReplace("ValueLastName", Convert.ToString(DataBlob.GetParentValue( ParentDataLevel.PatientLevel, "LastName", "" )));
			reportPrinter.LabelTextReplace("ValueFirstName", Convert.ToString(DataBlob.GetParentValue( ParentDataLevel.PatientLevel, "FirstName", "" )));
			
			// The default is PatientGender.Unknown, which falls through to the blank branch below.
			// Convert.ToInt32 accepts either a boxed enum or a stored integer.
			object oGender = DataBlob.GetParentValue( ParentDataLevel.PatientLevel, "Gender", PatientGender.Unknown );
			if(oGender!=null && oGender!=System.DBNull.Value)
			{
				PatientGender gender = (PatientGender)Convert.ToInt32( oGender );
				if(gender == PatientGender.Male)
				{
					reportPrinter.LabelTextReplace("ValueGender", obTranslation.GetTranslation( 21104 ));
				}
				else if(gender == PatientGender.Female)
				{
					reportPrinter.LabelTextReplace("ValueGender", obTranslation.GetTranslation( 21105 ));
				}
				else
				{
					reportPrinter.LabelTextReplace("ValueGender", "");
				}
			}
			else
			{
				reportPrinter.LabelTextReplace("ValueGender", "");
			}
			
			// The insurance number is printed under the caption that lblPatientReference shows.
			object o = DataBlob.GetParentValue( ParentDataLevel.PatientLevel, "InsuranceNumber", "" );
			if(o != null && o != System.DBNull.Value)
			{
				reportPrinter.LabelTextReplace("ValuePatientReference", o.ToString() );
			}
			else
			{
				reportPrinter.LabelTextReplace("ValuePatientReference", "");
			}

			//-----------------------------------------------------
			//if this is a confidential printout then don't print the DOB or address
			if(printoutType==PrintoutType.Final)
			{	
				// Date of birth and patient address are filled only for Final printouts. Every
				// other type hides the controls tagged "Confidential" instead.
				DateTime dtDOB = (DateTime)DataBlob.GetParentValue( ParentDataLevel.PatientLevel, "DateOfBirth", DateTime.MinValue );
				// The same 1850 and MinValue sentinels as the saved date mean "no date" here, but
				// this field is left blank rather than set to today.
				if (dtDOB != new DateTime(1850,1,1) && dtDOB != DateTime.MinValue)
				{
					reportPrinter.LabelTextReplace( "ValueDateOfBirth", dtDOB.ToShortDateString() );
				}
				else
				{
					reportPrinter.LabelTextReplace( "ValueDateOfBirth", "" );
				}

				//Generate the patient address string
				
				//Note that the System environment new line picks up 
				//\r\n on windows and \n on Un*x operating systems
				if (patientAddressDetails != null)
				{
						//Patient address
					reportPrinter.LabelTextReplace("ValuePatientStreetAddress", this.patientAddressDetails.Address + 
						Environment.NewLine
						+ this.patientAddressDetails.City + Environment.NewLine 
						+ this.patientAddressDetails.StateCounty);

					reportPrinter.LabelTextReplace("ValuePatientPostCodePlusWhatever", this.patientAddressDetails.PostCode);
					reportPrinter.LabelTextReplace("ValuePatientCountry", GetCountryDescription(this.patientAddressDetails.Country));
				}
				else
				{
					reportPrinter.LabelTextReplace("ValuePatientStreetAddress", "");
					reportPrinter.LabelTextReplace("ValuePatientPostCodePlusWhatever", "");
					reportPrinter.LabelTextReplace("ValuePatientCountry", "");
				}
			}
			else
			{
				//blank out the non-confidential fields in the base report
				reportPrinter.SetVisibilityByTag("Confidential", false, true);
			}
		
			//-----------------------------------------------------
			//customer data
			
			//General data
			reportPrinter.LabelTextReplace("ValueCompanyName", Convert.ToString( DataBlob.GetParentValue( ParentDataLevel.CompanyLevel, "CompanyName", "" ) ));
			reportPrinter.LabelTextReplace("ValueCustomerNumber", Convert.ToString( DataBlob.GetParentValue( ParentDataLevel.CompanyLevel, "CustomerNumber", "" ) ));
				
			// ValueCompanyCountry is written again in both branches of the companyAddressDetails
			// check below, so that later write decides what is printed.
			string sCountryID = Convert.ToString( DataBlob.GetParentValue( ParentDataLevel.CompanyLevel, "CountryID", "" ) );
			reportPrinter.LabelTextReplace("ValueCompanyCountry", this.GetCountryDescription(sCountryID));


			//-----------
			//Customer Shipping address
			if(companyAddressDetails != null)
			{
				reportPrinter.LabelTextReplace("ValueCustomerStreetAddress", this.companyAddressDetails.Address +
					Environment.NewLine + this.companyAddressDetails.City + Environment.NewLine + 
					this.companyAddressDetails.StateCounty);
				reportPrinter.LabelTextReplace("ValueCompanyPostCodePlusWhatever", this.companyAddressDetails.PostCode);
				reportPrinter.LabelTextReplace("ValueCompanyCountry", GetCountryDescription(this.companyAddressDetails.Country));
				
				reportPrinter.LabelTextReplace("ValueCompanyPhone", this.companyAddressDetails.Phone);
				reportPrinter.LabelTextReplace("ValueCompanyFax", this.companyAddressDetails.Fax);
				reportPrinter.LabelTextReplace("ValueCompanyEmail", this.companyAddressDetails.Email);
				// The contact shown is the technician's name from the print values, not a contact
				// taken from the company address.
				reportPrinter.LabelTextReplace("ValueContact", Convert.ToString( DataBlob.GetPrintValue( "TechnicianFullName", "" ) ) );
			}
			else
			{
				reportPrinter.LabelTextReplace("ValueCustomerStreetAddress", "");
				reportPrinter.LabelTextReplace("ValueCompanyPostCodePlusWhatever", "");
				reportPrinter.LabelTextReplace("ValueCompanyCountry", "");

				reportPrinter.LabelTextReplace("ValueCompanyPhone", "");
				reportPrinter.LabelTextReplace("ValueCompanyFax", "");
				reportPrinter.LabelTextReplace("ValueCompanyEmail", "");
				reportPrinter.LabelTextReplace("ValueContact", "");
			}
			//-----------------------------------------------------
		}

		/// <summary>
		/// Fills the captions of the order-details header template. It must run after that template
		/// has been opened.
		/// </summary>
		private void PrepareOrderDescriptiveLabels()
		{
			#region Order details variables text
			reportPrinter.LabelTextReplace("lblOrderDetails", obTranslation.GetTranslation( 12000 ) );
			reportPrinter.LabelTextReplace("lblPatient", obTranslation.GetTranslation( 20001 ));
			reportPrinter.LabelTextReplace("lblCompanyName", obTranslation.GetTranslation( 11100 ));
			reportPrinter.LabelTextReplace("lblCustomerNumber", obTranslation.GetTranslation( 11101 ));
			reportPrinter.LabelTextReplace("lblContact", obTranslation.GetTranslation( 12002 ));
			reportPrinter.LabelTextReplace("lblPhone", obTranslation.GetTranslation( 30005 ));
			reportPrinter.LabelTextReplace("lblMobile", obTranslation.GetTranslation( 30006 ));	
			reportPrinter.LabelTextReplace("lblDateRequested", obTranslation.GetTranslation( 12025 ));	
			// The promised-date caption appears only in the SynoRa edition. In the other editions
			// it is blanked, together with the value filled later.
			if (MELTAZA.ELNOREN.Applications.SynoRa.ValidSoftwareEdition == MELTAZA.ELNOREN.Applications.SoftwareEdition.SynoRa)
			{
				reportPrinter.LabelTextReplace("lblDatePromised", obTranslation.GetTranslation( 12026	));
			}
			else
			{
				reportPrinter.LabelTextReplace("lblDatePromised", "");
			}	
			reportPrinter.LabelTextReplace("lblCustomersOrderReference", obTranslation.GetTranslation( 12001 ));	
			reportPrinter.LabelTextReplace("lblShippingAddress", obTranslation.GetTranslation( 12003 ) );
			reportPrinter.LabelTextReplace("lblOrderNote", obTranslation.GetTranslation( 12006 ));	
			
			#endregion
		}

 		/// <summary>
 		/// Fills the order-details header values from the most recent order. When there is no
 		/// order, the order fields keep whatever the template holds.
 		/// </summary>
 		private void PrepareOrderValueLabels()
		{ 
			#region Base report Order details Variables
			//hide the printtype label depending upon the editon being printed for
			if (MELTAZA.ELNOREN.Applications.SynoRa.ValidSoftwareEdition == MELTAZA.ELNOREN.Applications.SoftwareEdition.SynoRa)
			{
				reportPrinter.SetVisibilityByTag("PrintoutType", false, true);
			}
			else
			{
				reportPrinter.SetVisibilityByTag("FileName", false, true);

				if (printoutType==PrintoutType.Final)
				{
					reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19004 ) );
				}
				else if(printoutType==PrintoutType.TrainingFile)
				{
					reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19003 ) );
				}
				else if(printoutType==PrintoutType.DeliveryConfirm)
				{
					reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19005 ) );
				}
				else
				{
					reportPrinter.LabelTextReplace( "lblPrintoutType", "" );
				}
			}

			reportPrinter.LabelTextReplace( "lblApplicationName", Convert.ToString( DataBlob.GetJobValue( "ApplicationName", "Data Station" )));
	

			reportPrinter.LabelTextReplace("ValuePatientLastName", Convert.ToString(DataBlob.GetParentValue( ParentDataLevel.PatientLevel, "LastName", "" )));			
			//~~~~Address block~~~~
			//General data
			reportPrinter.LabelTextReplace("ValueCompanyName", Convert.ToString( DataBlob.GetParentValue( ParentDataLevel.CompanyLevel, "CompanyName", "" ) ));
			reportPrinter.LabelTextReplace("ValueContact", Convert.ToString( DataBlob.GetPrintValue( "TechnicianFullName", "" ) ) );
			reportPrinter.LabelTextReplace("ValueCustomerNumber", Convert.ToString( DataBlob.GetParentValue( ParentDataLevel.CompanyLevel, "CustomerNumber", "" ) ));

			// The most recent order is the only order whose details reach the header.
			IDataBlobOrderSection order = (IDataBlobOrderSection)DataBlob.GetMostRecentOrder();

			if (order!=null)
			{
				if(SynoRa.ValidSoftwareEdition == SoftwareEdition.SynoRa)
				{
					// The file name is filled only in SynoRa, because the other editions hid the
					// "FileName" controls above.
					string sFileName = Convert.ToString( DataBlob.GetParentOrderValue( "FileName",  order.OrderID , "") );					
					reportPrinter.LabelTextReplace("ValueFileName", sFileName); 
				}
				
				// Returns DBUtilities.MinDate when the order has no value, and that date is
				// printed as blank.
				DateTime dtReq = (DateTime)DataBlob.GetParentOrderValue( "DateRequired", order.OrderID, DBUtilities.MinDate );
				if (dtReq != DBUtilities.MinDate)
				{
					reportPrinter.LabelTextReplace( "ValueDateRequested", dtReq.ToShortDateString() );
				}
				else
				{
					reportPrinter.LabelTextReplace( "ValueDateRequested", "" );
				}
			

				DateTime dtProm = (DateTime)DataBlob.GetParentOrderValue( "DateToBeDispached", order.OrderID, DBUtilities.MinDate );
				if (dtProm != DBUtilities.MinDate)
				{
					reportPrinter.LabelTextReplace("ValueDatePromised",dtProm.ToShortDateString());
				}
				else
				{
					reportPrinter.LabelTextReplace("ValueDatePromised","");
				}
				reportPrinter.LabelTextReplace("ValueOrderReference", Convert.ToString( DataBlob.GetParentOrderValue( "CustomerOrderRef", order.OrderID, "" ) ) );
				
				
				//--------Patient delivery only visible for 1st order ---------
				bool bPartDelivery = (bool)DataBlob.GetParentOrderValue( "PartDelivery", order.OrderID, false );
				// When a part delivery is allowed, the "PartialDelivery" controls are hidden.
				// Otherwise a caption is written to lblNoPartialDelivery.
				if (bPartDelivery)
				{
					reportPrinter.SetVisibilityByTag("PartialDelivery", false, true);
				}
				else
				{
					reportPrinter.LabelTextReplace("lblNoPartialDelivery", obTranslation.GetTranslation( 12005 ));
				}
				
				string sOrderMemo = Convert.ToString( DataBlob.GetParentOrderValue( "OrderNote", order.OrderID, "" ) );
				// Line breaks are flattened so the note fits one label line. For example,
				// "Rush\r\nCall first" becomes "Rush Call first" on Windows. Only
				// Environment.NewLine is replaced, so a bare "\n" stays in the note.
				string sOrderMemo2 = sOrderMemo.Replace( Environment.NewLine, " " );
				reportPrinter.LabelTextReplace("ValueOrderNote", sOrderMemo2);
			}
	
			//Customer dispatch address
			if(companyAddressDetails != null)
			{
				reportPrinter.LabelTextReplace("ValueCompanyPhone", this.companyAddressDetails.Phone);
				reportPrinter.LabelTextReplace("ValueCompanyMobile", this.companyAddressDetails.Mobile);	
					
					
				//~~~~~~~~Address block~~~~~~~~
				reportPrinter.LabelTextReplace("ValueCompanyAddress", this.companyAddressDetails.Address 
					+ Environment.NewLine
					+ this.companyAddressDetails.City + Environment.NewLine 
					+ this.companyAddressDetails.StateCounty + Environment.NewLine 
					+ this.companyAddressDetails.PostCode + Environment.NewLine
					+ GetCountryDescription(this.companyAddressDetails.Country));
				
			}
			else
			{
				reportPrinter.LabelTextReplace("ValueCompanyPhone", "");
				reportPrinter.LabelTextReplace("ValueCompanyMobile", "");
				reportPrinter.LabelTextReplace("ValueCompanyAddress", "");
			}

			//~~~~shipping address~~~~~
			if(shippingAddressDetails != null)
			{
				reportPrinter.LabelTextReplace("ValueShippingStreetAddress", this.shippingAddressDetails.Address + Environment.NewLine + this.shippingAddressDetails.City + Environment.NewLine + this.shippingAddressDetails.StateCounty);
				reportPrinter.LabelTextReplace("ValueShippingPostCodePlusWhatever", this.shippingAddressDetails.PostCode);
				reportPrinter.LabelTextReplace("ValueShippingCountry", GetCountryDescription(this.shippingAddressDetails.Country));
			}
			else
			{
				reportPrinter.LabelTextReplace("ValueShippingStreetAddress", "");
				reportPrinter.LabelTextReplace("ValueShippingPostCodePlusWhatever", "");
				reportPrinter.LabelTextReplace("ValueShippingCountry", "");
			}

			#endregion
		}

		/// <summary>
		/// Common method used to format the order ID 
		/// </summary>
		/// <param name="orderID">The order id to format</param>
		/// <returns>The formatted order id</returns>
		protected string FormattedOrderID(int orderID)
		{
			// Pads the ID to at least six digits, so 42 becomes "000042". PadLeft never truncates,
			// so 1234567 stays seven digits.
			return orderID.ToString().PadLeft( 6, '0' );
		}


		/// <summary>
		/// Gets the description for the country from the ISO 3166-1 2 character country code.
		/// For example could return "United Kingdom" from "GB" or "".
		/// </summary>
		/// <param name="countryCode">The 2 character country string. Can be null, blank or invalid.</param>
		/// <returns>The full country name or "".</returns>
		private string GetCountryDescription( string countryCode )
		{
            // Null or "" returns "" without constructing RegionInfo. Any code RegionInfo rejects
            // with ArgumentException also yields "". DisplayName follows the current UI culture,
            // not the translation language.
            System.Globalization.RegionInfo ri;
			string countryDisplayName;
			if ( countryCode == null || countryCode == "" )
			{
				return "";
			}
			try
			{
				ri = new System.Globalization.RegionInfo( countryCode );
				countryDisplayName = ri.DisplayName;
			}
			catch ( ArgumentException )
			{
				countryDisplayName = "";
			}
			//related	"http://en.wikipedia.org/wiki/ISO_3166-1"
			return countryDisplayName;
		}

		/// <summary>
		/// Print the data still 
		/// </summary>
		private void PrepareFirstPageHeader()
		{
			// The scratch report is created fresh here and deleted at the end of the method, so it
			// must not already exist when this runs.
			reportPrinter.ReportCreate("Temp");
			reportPrinter.ReportSetCurrent("Temp");
			
			
			//This can be made available using by home ED as well as full OBED if it's possible
			//from the DB to determine whether company details should be blank or not - then
			//this if statement won't be needed.
			//For now it is absent to make DS work
			
			if (SynoRa.ValidSoftwareEdition == SoftwareEdition.SynoRa 
				||SynoRa.ValidSoftwareEdition == SoftwareEdition.OBedhe
				|| this.PrintoutType != PrintoutType.Final
				)
			{
				reportPrinter.ReportOpen( GetFixedDataItemPath( "HeaderWithOrderDetails.rpx", false ) );
				PrepareOrderDescriptiveLabels();
				PrepareOrderValueLabels();
			}
			else
			{
				reportPrinter.ReportOpen( GetFixedDataItemPath( "HeaderWithCompanyDetails.rpx", false ) );
				PrepareCompanyDescriptiveLabels();
				PrepareCompanyValueLabels();
			}

			//do we need to use our own logo?
			if (customLogo != null)
			{
				reportPrinter.ImageBoxLoadImage("imgLogo",customLogo);
			}
		
				
			//now add it to the base report
			reportPrinter.ReportSetCurrent("DSFirstPageHeader");
			reportPrinter.CopyAll("Temp", 0);

			firstPageHeader = new ReportDetails();
			firstPageHeader.ReportName = "DSFirstPageHeader";
			// The header is 5 inches and the footer 0.5 inches. These lengths are what the caller
			// receives in ReportDetails.
			firstPageHeader.ReportLength = 5.0F;		//Height of the report in inches

			generatedReports.Add(firstPageHeader);
			reportPrinter.ReportDelete("Temp");
		}


		/// <summary>
		/// Builds the first-page footer from Footer.rpx. Its content is the same as the
		/// following-page footer; only the band name differs.
		/// </summary>
		private void PrepareFirstPageFooter()
		{
			//put the two quarter pager labels into the temporary base report
			reportPrinter.ReportCreate("Temp");
			reportPrinter.ReportSetCurrent("Temp");
			reportPrinter.ReportOpen(GetFixedDataItemPath("Footer.rpx", false) );


				// A null or empty custom footer both print as an empty address line.
				if (customFooter != null && customFooter != "")
				{
					reportPrinter.LabelTextReplace("ValueLocalizedCompanyAddress", this.customFooter); 	
				}
				else
				{
					reportPrinter.LabelTextReplace("ValueLocalizedCompanyAddress", ""); 	
				}
				
				IDataBlobOrderSection order = (IDataBlobOrderSection)whichDataBlob.GetMostRecentOrder();

				// The production reference is printed only in SynoRa and only for an order ID of 0
				// or more. A negative ID prints blank.
				if (order != null && order.OrderID >= 0 && SynoRa.ValidSoftwareEdition == SoftwareEdition.SynoRa)
				{
					reportPrinter.LabelTextReplace( "ValueProductionReferenceTest", this.FormattedOrderID( order.OrderID ) );	
				}
				else
				{
					reportPrinter.LabelTextReplace("ValueProductionReferenceTest", "");	
				}
			
			

			//add things to the base report for the 1st LastPage copy.
			reportPrinter.ReportSetCurrent("DSFirstPageFooter");
			reportPrinter.CopyAll("Temp", 0);

			firstPageFooter = new ReportDetails();
			firstPageFooter.ReportName = "DSFirstPageFooter";
			firstPageFooter.ReportLength = 0.5F;

			generatedReports.Add(firstPageFooter);

			//delete the temp report
			reportPrinter.ReportDelete("Temp");
			//----------------------------------------------

		}


		/// <summary>
		/// Later pages use the no-company-details template: job reference, last name, save date,
		/// application name and printout type only.
		/// </summary>
		private void PrepareFollowingPageHeader()
		{

			reportPrinter.ReportCreate("Temp");
			reportPrinter.ReportSetCurrent("Temp");
			reportPrinter.ReportOpen(GetFixedDataItemPath("HeaderNoCompanyDetails.rpx", false));
			

			reportPrinter.LabelTextReplace("CustomersJobReference", obTranslation.GetTranslation( 21111 ));

			reportPrinter.LabelTextReplace("lblLastName", obTranslation.GetTranslation( 21101 ) );
			reportPrinter.LabelTextReplace("lblDate", obTranslation.GetTranslation( 21113 ));
			
			reportPrinter.LabelTextReplace("lblApplicationName", Convert.ToString( DataBlob.GetJobValue( "ApplicationName", "Data Station" )));

			if (printoutType==PrintoutType.Final)
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19004 ) );
			}
			else if(printoutType==PrintoutType.TrainingFile)
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19003 ) );
			}
			else if(printoutType==PrintoutType.DeliveryConfirm)
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", obTranslation.GetTranslation( 19005 ) );
			}
			else
			{
				reportPrinter.LabelTextReplace( "lblPrintoutType", "" );
			}

			reportPrinter.LabelTextReplace("ValueCustomersJobReference", Convert.ToString(DataBlob.GetParentValue( ParentDataLevel.JobLevel, "CustomersJobRef")));

			DateTime dtSaved = (DateTime)DataBlob.GetParentValue( ParentDataLevel.JobLevel, "DateSaved", DateTime.MinValue );
			// Uses the same sentinel rule as the first page: 1850 or MinValue prints today's date.
			if (dtSaved != new DateTime(1850,1,1) && dtSaved != DateTime.MinValue)
			{
				reportPrinter.LabelTextReplace( "ValueDateModified", dtSaved.ToShortDateString() );
			}
			else
			{
				reportPrinter.LabelTextReplace( "ValueDateModified", DateTime.Now.ToShortDateString() );
			}
			
			reportPrinter.LabelTextReplace("ValueLastName", Convert.ToString(DataBlob.GetParentValue( ParentDataLevel.PatientLevel, "LastName", "" )));

			//do we need to use our own logo?
			if (customLogo != null)
			{
				reportPrinter.ImageBoxLoadImage("imgLogo",customLogo);
			}
		
				
			//now add it to the base report
			reportPrinter.ReportSetCurrent("DSFollowingPageHeader");
			reportPrinter.CopyAll("Temp", 0);

			followingPageHeader = new ReportDetails();
			followingPageHeader.ReportName = "DSFollowingPageHeader";
			followingPageHeader.ReportLength = 5.0F;		//Height of the report in inches

			generatedReports.Add(followingPageHeader);
			reportPrinter.ReportDelete("Temp");

		}


		
		/// <summary>
		/// Mirrors PrepareFirstPageFooter. Keep the two methods in step when changing footer
		/// content.
		/// </summary>
		private void PrepareFollowingPageFooter()
		{
			//put the two quarter pager labels into the temporary base report
			reportPrinter.ReportCreate("Temp");
			reportPrinter.ReportSetCurrent("Temp");
			reportPrinter.ReportOpen( GetFixedDataItemPath("Footer.rpx", false) );
				if (customFooter != null && customFooter != "")
				{
					reportPrinter.LabelTextReplace("ValueLocalizedCompanyAddress", this.customFooter); 	
				}
				else
				{
					reportPrinter.LabelTextReplace("ValueLocalizedCompanyAddress", ""); 	
				}
				
				IDataBlobOrderSection order = (IDataBlobOrderSection)whichDataBlob.GetMostRecentOrder();

				if (order != null && order.OrderID >= 0 && SynoRa.ValidSoftwareEdition == SoftwareEdition.SynoRa)
				{
					reportPrinter.LabelTextReplace( "ValueProductionReferenceTest", this.FormattedOrderID( order.OrderID ) );	
				}
				else
				{
					reportPrinter.LabelTextReplace("ValueProductionReferenceTest", "");	
				}
			
			

			//add things to the base report for the 1st LastPage copy.
			reportPrinter.ReportSetCurrent("DSFollowingPageFooter");
			reportPrinter.CopyAll("Temp", 0);

			followingPageFooter = new ReportDetails();
			followingPageFooter.ReportName = "DSFollowingPageFooter";
			followingPageFooter.ReportLength = 0.5F;

			generatedReports.Add(followingPageFooter);

			//delete the temp report
			reportPrinter.ReportDelete("Temp");
			//----------------------------------------------

		}
		

		/// <summary>
		/// Every call in this class passes false, so paths resolve to the directory of the
		/// executing assembly. With true, the path becomes the parent directory's "FixedData"
		/// folder. If there is no parent, the bare file name is returned and resolves against the
		/// current directory.
		/// </summary>
		private string GetFixedDataItemPath( string fixedDataItemFilename, bool useSeparateFixedDataDir )
		{
			string fixedDataItemPath = "";

			if ( useSeparateFixedDataDir )
			{
				string dllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;

				
				DirectoryInfo sd = new DirectoryInfo( Path.GetDirectoryName( dllPath ) );
				
				//The parent directory of the DLL is the assumed solution directory so surely there
				//is a parent here?!
				if ( sd.Parent != null )
				{
					sd = sd.Parent;
					//The directory containing the assembly DLL file
					fixedDataItemPath =  Path.Combine( sd.FullName, "FixedData" ) + Path.DirectorySeparatorChar;
				}
				else
				{
					fixedDataItemPath = "";
				}
			}
			else
			{
				fixedDataItemPath = Path.GetDirectoryName( System.Reflection.Assembly.GetExecutingAssembly().Location );
			}
			
			// Path.Combine returns the file name unchanged when fixedDataItemPath is "".
			string fixedDataItemFilePath = Path.Combine( fixedDataItemPath , fixedDataItemFilename );

			return fixedDataItemFilePath;
		}

		/// <summary>
		/// Retrieves the details of the first page header report
		/// </summary>
		public ReportDetails FirstPageHeader
		{
			// The band properties stay null until PrepareReports has run.
			get{ return firstPageHeader; }
		}

		/// <summary>
		/// Retrieves the details of the first page footer report
		/// </summary>
		public ReportDetails FirstPageFooter
		{
			get{ return firstPageFooter; }
		}

		/// <summary>
		/// Retrieves the details of the following page header report
		/// </summary>
		public ReportDetails FollowingPageHeader
		{
			get{ return followingPageHeader; }
		}

		/// <summary>
		/// Retrieves the details of the following page footer report
		/// </summary>
		public ReportDetails FollowingPageFooter
		{
			get{ return followingPageFooter; }
		}


		/// <summary>
		/// Sets an alternative footer to be used for the report
		/// </summary>
		public string CustomFooter
		{
			get{return this.customFooter;}
			set
			{
				customFooter = value;
			}
		}

		/// <summary>
		/// Sets an alternative logo to be used for the report
		/// </summary>
		public System.Drawing.Image CustomLogo
		{
			get{return this.customLogo;}
			set
			{
				customLogo = value;
			}
		}

		public IAddressDetails CompanyAddressDetails
		{
			get{return this.companyAddressDetails;}
			set
			{
				companyAddressDetails = value;
			}
		}

		public IAddressDetails PatientAddressDetails
		{
			get{return this.patientAddressDetails;}
			set
			{
				patientAddressDetails = value;
			}
		}

		public IAddressDetails ShippingAddressDetails
		{
			get{return this.shippingAddressDetails;}
			set
			{
				shippingAddressDetails = value;
			}
		}

		/// <summary>
		/// Read when the bands are built. It decides which header is used, the type caption, and
		/// whether confidential fields appear.
		/// </summary>
		public PrintoutType PrintoutType
		{
			get{return this.printoutType;}
			set
			{
				this.printoutType = value;
			}
		}

	}//end of class
}//end of namespace
