using System;
using System.Collections;				// for array list
using System.Data;						// for DataSet
using System.Globalization;             // for CultureInfo.InvariantCulture for DataSet
using System.IO;                        // For io stream input
using System.Reflection;				// for AppDomain...
using System.Text;						// for StringBuilder
using System.Threading;					// For thread control
namespace MELTAZA.ELNOREN.Data
{
	#region	Defines and Enums
		
	#endregion	Defines and Enums
	
	#region	Structs
	#endregion	Structs
}
