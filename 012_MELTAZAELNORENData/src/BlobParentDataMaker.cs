using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Summary description for BlobParentDirector.
	/// </summary>
	public class BlobParentDataMaker
	{
		/// <summary>
		/// Only static members, so the constructor is private and the class is never instantiated.
		/// </summary>
		private BlobParentDataMaker()
		{
		}

		/// <summary>
		/// Loads the embedded layout into a new data set, attaches it to the blob, then names the
		/// relations between levels.
		/// </summary>
		public static void ParentData ( DataBlob dataBlob )
		{
			DataSet headData = new DataSet("ParentData");

			// Invariant culture keeps value parsing, sorting and comparisons in the data set
			// independent of the machine's regional settings.
			headData.Locale = CultureInfo.InvariantCulture;
			
			// The name must match the manifest resource name exactly. If nothing matches, the
			// stream is null and the data set stays empty with no error raised.
			LoadEmbeddedResource ( Assembly.GetExecutingAssembly(), "DataBlob.ParentData.xml", headData);

			dataBlob.SetParentDataView ( headData );
			SetRelationNames ( dataBlob );
		}

		/// <summary>
		/// Set up the relationship names between the various levels in the parent data view - these are arbitrary
		/// and are just used by the system internally to be able to identify the level containing a column in
		/// the parent data when expressions are supplied by the practitioner. In practice these can just be the
		/// names of the related tables on an individual basis, but these are convenient as they should be 
		/// unique
		/// </summary>
		/// <param name="dataBlob"></param>
		private static void SetRelationNames ( DataBlob dataBlob )
		{
			dataBlob.SetParentDataRelationshipName ( ParentDataLevel.PatientLevel,   ParentDataLevel.JobLevel,     "PatientJob"   );
			dataBlob.SetParentDataRelationshipName ( ParentDataLevel.CompanyLevel,   ParentDataLevel.PatientLevel, "CompanyPatient" );
			dataBlob.SetParentDataRelationshipName ( ParentDataLevel.JobLevel,       ParentDataLevel.pdlOrder,   "JobOrder"      );
		}

		/// <summary>
		/// <title>Load Embedded Resource.</title>
		/// <summary>Loads an embedded resource of the specified name from the current <paramref name="execAssembly"/> 
		/// into a data set provided in <paramref name="headData"/></summary>
		/// <param name="execAssembly">The current calling assembly, &quot;this&quot; is passed</param>
		/// <param name="resourceName">The name of the embedded resource</param>
		/// <param name="headData">The data set to load the XML DataSet into.</param>
		private static void LoadEmbeddedResource ( Assembly execAssembly, string resourceName, DataSet headData )
		{     
			try
			{
				Stream myStream    = execAssembly.GetManifestResourceStream(resourceName);

				if (myStream != null) 
				{ 
					StreamReader sReader    = new StreamReader(myStream);

					// Needed to preserve field names for simple XML data defn (no schema) - schema is generated at design-time.
					headData.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
					// Auto mode uses an inline schema when the XML carries one and otherwise
					// infers one from the data.
					headData.ReadXml(sReader, XmlReadMode.Auto);
					// Marks all loaded rows as unchanged, so the layout does not appear as pending
					// edits.
					headData.AcceptChanges();
				} 
			}
			catch (Exception e)
			{
				// Load failures only reach the console, and ParentData still attaches whatever was
				// read.
				Console.WriteLine ( e.Message );
			}
		}
	}
}
