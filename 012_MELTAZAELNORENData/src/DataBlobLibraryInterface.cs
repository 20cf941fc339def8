/*
 * Declares three contracts for library values. ILibraryValueSet is a named, typed and possibly
 * read-only set of values looked up by key and optional package. ILibraryValueSetDefinition is
 * only its type and name, and ILibraryValue is one key/value/package entry. In this document
 * LibraryValueSet implements the first two and LibraryValue the third.
 */
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Data
{
	public interface ILibraryValueSet
	{
		string				LibraryValueSetType { get; set; }
		string				LibraryValueSetName { get; set; }
		/// <summary>
		/// In LibraryValueSet this is the set name, prefixed with "* " when ReadOnly is true.
		/// </summary>
		string				LibraryValueSetListDisplayName { get; }
		bool					ReadOnly { get; set; }
		IList <ILibraryValue>	AllLibraryValues { get; }

		bool SetValue(string key, object value);
		bool SetValue(string key, object value, string packageGroupName, string packageName);
        bool SetValue(string key, object value, IPackage package);

		object GetValue(string key, object defaultValue, string packageGroupName, string packageName);
		object GetValue(string key, object defaultValue, IPackage package); 
		object GetValue(string key, object defaultValue);
		object GetValue(string key, IPackage package);
		object GetValue(string key);
		void DeleteValue(string valueKey);
		void DeleteValue(string valueKey, string packageGroupName, string packageName);
		void DeleteValue(string valueKey, IPackage package);
	}

	public interface ILibraryValueSetDefinition
	{
		string				LibraryValueSetType { get; set; }
		string				LibraryValueSetName { get; set; }
	}

	public interface ILibraryValue
	{
        string Key { get; set; }
        object Value { get; set; }
        IPackage Package { get; set; }
	}
}
