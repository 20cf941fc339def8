/*
 * Pairs a key and value with an optional package. It is the entry type that LibraryValueSet stores
 * under its group:package:key strings.
 */
namespace MELTAZA.ELNOREN.Data
{
	public class LibraryValue : ILibraryValue
	{
		private string			key;
		private object			value;
		private IPackage		package;

		/// <summary>
		/// Chains with a null package. LibraryValueSet keys a null package as an empty group and
		/// name, for example ":" + ":" + key.
		/// </summary>
		public LibraryValue( string key, object value ) : this( key, value, (IPackage)null )
		{
		}

		public LibraryValue( string key, object value, IPackage package )
		{
			this.key = key;
			this.value = value;
			this.package = package;
		}

		public string Key
		{
			get{ return key; }
			set{ key = value; }
		}

		public object Value
		{
			get{ return value; }
			set{ this.value = value; }
		}

		public IPackage Package
		{
			get{ return package; }
			set{ package = value; }
		}
	}
}
