/*
 * Abstract base for report generators: subclasses implement PrepareReports, while the base stores
 * the data source, the ARPrinting object, the language and a root path that callers set through
 * properties, plus an empty report list.
 */
using MELTAZA.ELNOREN.Data;
using System.Collections;

namespace MELTAZA.ELNOREN.Printing
{
	public abstract class PrintGenerator : IPrintDataBlob
	{
		protected IDataAccessible whichDataBlob;			
		protected ARPrinting whichARPrintReport;
        protected ArrayList generatedReports;            
        
        private string language;
        /// <summary>
        /// Neither constructor sets this, so it stays null until OBRootPath is assigned.
        /// </summary>
        private string obRootPath;

        /// <summary>
        /// The return type is the non-generic ArrayList, so callers must cast its elements.
        /// </summary>
        public abstract ArrayList PrepareReports(); 

		/// <summary>
		/// Chains to the language constructor with "English", so both constructors create the
		/// report list.
		/// </summary>
		public PrintGenerator(): this("English"){}

        public PrintGenerator(string language)
        { 
            generatedReports = new ArrayList();
            this.language = language;
        }

		public virtual IDataAccessible DataBlob
		{
			get{ return whichDataBlob;}
			set{ whichDataBlob = value;}
		}

		public virtual ARPrinting ARPrinting
		{
			get{ return whichARPrintReport;}
			set{ whichARPrintReport = value;}
		}

        /// <summary>
        /// With no setter, callers always get the list instance that the constructor created,
        /// unless a subclass replaces it, and they can add to it or clear it directly.
        /// </summary>
        public virtual ArrayList GeneratedReports
        {
            get { return generatedReports; }
        }

        public string Language
        {
            get { return this.language; }
            set { this.language = value; }
        }

        public string OBRootPath
        {
          get { return obRootPath; }
          set { obRootPath = value; }
        }
    }

    /// <summary>
    /// Plain holder whose values stay null, 0.0 and false until they are set.
    /// </summary>
    public class ReportDetails
    {
        private string reportName;
        private double reportLength;
        private bool requiresFullHeader;

        public ReportDetails()
        { }

        public string ReportName
        {
            get { return reportName; }
            set { reportName = value; }
        }

        public double ReportLength
        {
            get { return reportLength; }
            set { reportLength = value; }
        }

        public bool RequiresFullHeader
        {
            get { return requiresFullHeader; }
            set { requiresFullHeader = value; }
        }

    }
}
