using System;
using System.Collections.Generic;

namespace MELTAZA.ELNOREN.Data
{
	/// <summary>
	/// Each value is stored under its package group, package name and value key, so the same key
	/// can hold one value per package.
	/// </summary>
	public class LibraryValueSet : ILibraryValueSet, ILibraryValueSetDefinition, ICloneable
	{
		private string							libraryValueSetType;
		private string							libraryValueSetName;
		private bool							readOnly;
		/// <summary>
		/// All values belonging to this library, including versioned or optionally versioned values/packages
		/// and all alternate data values
		/// </summary>
		private Dictionary <string, ILibraryValue>	libraryValues;

		public LibraryValueSet()
		{
            libraryValues = new Dictionary<string, ILibraryValue>();
		}

		#region	ILibraryValueSet Interface

		public string LibraryValueSetType
		{
			get{ return libraryValueSetType; }
			set{ libraryValueSetType = value; }
		}

		public string LibraryValueSetName
		{
			get{ return libraryValueSetName; }
			set{ libraryValueSetName = value; }
		}

		/// <summary>
		/// Read-only sets get a leading "* " in list displays, so a set named "Lenses" shows as "*
		/// Lenses".
		/// </summary>
		public string LibraryValueSetListDisplayName
		{
			get
			{
				if (ReadOnly)
				{
					return "* " + libraryValueSetName;
				}
				else
				{
					return libraryValueSetName;
				}
			}
		}
		
		public bool ReadOnly
		{
			get{ return readOnly; }
			set{ readOnly = value; }
		}

		/// <summary>
		/// Returns a new list on each call, so adding to or removing from it leaves the set
		/// unchanged.
		/// </summary>
		public IList <ILibraryValue> AllLibraryValues
		{
			get
			{
                return new List<ILibraryValue>(
					libraryValues.Values);
            }
		}
		
		#region	Package Functionality

		/// <summary>
		/// Creates a package for the given group and name
		/// </summary>
		/// <param name="packageGroupName"></param>
		/// <param name="packageName"></param>
		/// <returns></returns>
		public static IPackage GetPackage (string packageGroupName, string packageName)
		{
			// The version label is empty and the timestamp is DateTime.MinValue. Neither takes
			// part in the internal key, so only group and name select a value.
			PropertyPackage p = new PropertyPackage(packageGroupName, packageName, DateTime.MinValue);

			return p;
		}
		#endregion	Package Functionality

		public bool SetValue (string key, object value)
		{
			return SetValue(key, value, (IPackage)null);
		}

		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <param name="packageGroupName"></param>
		/// <param name="packageName"></param>
		/// <returns></returns>
		public bool SetValue (string key, object value, string packageGroupName, string packageName) 
		{
			IPackage package = GetPackage ( packageGroupName, packageName );
			
			return SetValue(key, value, package);
		}

		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <param name="package"></param>
		/// <returns></returns>
		public bool SetValue (string key, object value, IPackage package)
		{
			// key only, versioning applies to packages, not keys and values
			string internalKey = GenerateKey ( key, package );
			// Indexer assignment replaces any value already stored under the same package and key,
			// so this overload always returns true.
			libraryValues [ internalKey ] = new LibraryValue ( key, value, package );
		
			return true;
		}

		public object GetValue (string key, object defaultValue, string packageGroupName, string packageName)
		{
			IPackage package = GetPackage ( packageGroupName, packageName );

			return GetValue ( key, defaultValue, package);
		}

		public object GetValue (string key, object defaultValue, IPackage package)
		{
			//
			// As with SetValue don't do versioned key because that is denoted by package object, not name
			//
			string internalKey = GenerateKey ( key, package );
			object result = null;

			// A missing key and a stored null both fall through to defaultValue, so callers cannot
			// tell an explicit null from absence.
			if ( libraryValues.ContainsKey ( internalKey ))
			{
				ILibraryValue p = (ILibraryValue)libraryValues [ internalKey ];

				if ( p != null )
				{
					result = p.Value;
				}
			}

			if ( result == null )
			{
				result = defaultValue;
			}

			return result;
		}

		/// <summary>
		/// Overload to retain compatibility - will use current version of default package to access
		/// </summary>
		/// <param name="key"></param>
		/// <param name="defaultValue"></param>
		/// <returns></returns>
		public object GetValue ( string key, object defaultValue )
		{
			return GetValue ( key, defaultValue, (IPackage)null );
		}

		public object GetValue ( string key, IPackage package )
		{
			return GetValue ( key, null, package );
		}

		public object GetValue ( string key )
		{
			return GetValue ( key, null, (IPackage)null );
		}

		/// <summary>
		/// Eliminate a value in the default package from the library
		/// </summary>
		public void DeleteValue ( string valueKey )
		{
			DeleteValue ( valueKey, (IPackage)null );
		}

		/// <summary>
		/// Eliminate a value in a specific package from the library.
		/// </summary>
		public void DeleteValue ( string valueKey, string packageGroupName, string packageName )
		{
			IPackage package = GetPackage ( packageGroupName, packageName );

			DeleteValue ( valueKey, package );
		}

		public void DeleteValue ( string valueKey, IPackage package )
		{
			// Deleting a key that is not present does nothing.
			string internalKey = GenerateKey ( valueKey, package );

			if ( libraryValues.ContainsKey ( internalKey ))
			{
				libraryValues.Remove ( internalKey );
			}
		}
		#endregion	ILibraryValueSet Interface

		#region	Object Members

		/// <summary>
		/// Show the library name as package type followed by name
		/// </summary>
		/// <returns></returns>
		public override string ToString() 
		{
			return libraryValueSetType + ":" + libraryValueSetName;
		}

		#endregion	Object Members

		#region	Cloning Support

		/// <summary>
		/// Shallow clone for library - the values dictionary is shared with the clone.
		/// </summary>
		/// <returns></returns>
		public object Clone()
		{
			// MemberwiseClone copies references, so a SetValue or DeleteValue on either copy is
			// visible in both. Type, name and ReadOnly are copied as values and can then differ.
			return this.MemberwiseClone();
		}
		#endregion	Cloning Support

		#region	Internal Implementation Methods

		/// <summary>
		/// Generate a value key that is representative of both the value and the package of the value requested.
		/// This will be of the form:
		///    group:package:value
		/// </summary>
		/// <param name="valueKey"></param>
		/// <returns></returns>
		private static string GenerateKey (string valueKey)
		{
			return GenerateKey ( valueKey, "", "" );
		}

		private static string GenerateKey (string valueKey, IPackage package)
		{
			if ( package != null )
			{
				return GenerateKey ( valueKey, package.PackageGroupName, package.PackageName);
			}
			else
			{
				return GenerateKey ( valueKey, "", "" );
			}
		}

		/// <summary>
		/// Example: group "Frames", package "Std", key "Width" gives "Frames:Std:Width", and a null
		/// package gives "::Width". String concatenation treats null as empty, so null group and
		/// name address the same values as the default package. Parts are joined without escaping,
		/// so group "a:b" with package "c" gives the same key as group "a" with package "b:c".
		/// </summary>
		private static string GenerateKey ( string valueKey, string packageGroupName, string packageName )
		{
			return packageGroupName + ":" + packageName + ":" + valueKey;
		}

		#endregion	Internal Implementation Methods
	}
}
