/*
 * Carries a library value set query in an event. It holds the definition (type and name) to look
 * up, the sets to process, the sets returned, and a success flag.
 */
using System;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Data
{
	public class LibraryValueSetQueryEventArgs : EventArgs
	{
		#region	Instance Variables

		/// <summary>
		/// Starts as an empty LibraryValueSet, and both lists start empty. All three properties are
		/// non-null until a caller sets them.
		/// </summary>
		ILibraryValueSetDefinition libraryValueSetDefinition = new LibraryValueSet();
		IList<ILibraryValueSet> libraryValueSetsToProcess = new List<ILibraryValueSet>();
		IList<ILibraryValueSet> libraryValueSetsReturned = new List<ILibraryValueSet>();
		/// <summary>
		/// Defaults to false until something sets ProcessedSuccessfully.
		/// </summary>
		bool processedSuccessfully;

		#endregion	Instance Variables

		#region	Properties

		public IList<ILibraryValueSet> LibraryValueSetsToProcess
		{
			get { return libraryValueSetsToProcess; }
			set { libraryValueSetsToProcess = value; }
		}

		public IList<ILibraryValueSet> LibraryValueSetsReturned
		{
			get { return libraryValueSetsReturned; }
			set { libraryValueSetsReturned = value; }
		}

		public ILibraryValueSetDefinition LibraryValueSetDefinition
		{
			get { return libraryValueSetDefinition; }
			set { libraryValueSetDefinition = value; }
		}

		public bool ProcessedSuccessfully
		{
			get { return processedSuccessfully; }
			set { processedSuccessfully = value; }
		}

		#endregion	Properties

		public LibraryValueSetQueryEventArgs()
        {
				}

	}
}
