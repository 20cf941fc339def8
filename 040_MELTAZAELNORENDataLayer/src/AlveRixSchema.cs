using System;
using System.Data;
using System.Globalization;
using System.IO;

namespace MELTAZA.ELNOREN.DataLayer
{
	/// <summary>
	/// The local database's DataSet: the tables of AlveRix.xsd with the rows of AlveRix.xml (data
	/// types, database version), both embedded in the program. DBConfigureCE creates or updates the
	/// database file from it.
	/// </summary>
	public static class AlveRixSchema
	{
		public static DataSet Load()
		{
			DataSet schema = new DataSet();
			schema.Locale = CultureInfo.InvariantCulture;
			using (Stream xsd = typeof(AlveRixSchema).Assembly.GetManifestResourceStream("MELTAZA.ELNOREN.DataLayer.AlveRix.xsd"))
			{
				schema.ReadXmlSchema(xsd);
			}
			using (Stream rows = typeof(AlveRixSchema).Assembly.GetManifestResourceStream("MELTAZA.ELNOREN.DataLayer.AlveRix.xml"))
			{
				schema.ReadXml(rows, XmlReadMode.IgnoreSchema);
			}
			schema.AcceptChanges();
			return schema;
		}
	}
}
