using System;
using System.Windows.Forms;

namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// Summary description for ClipboardUtils.
    /// </summary>
    public static class ClipboardUtils
    {

        /// <summary>
        /// Returns false for null data, or when the clipboard call throws, for example off an STA
        /// thread. With remainOnClipboard true, the data stays after the application exits.
        /// </summary>
        public static bool CopyToClipboard(object myData, bool remainOnClipboard)
        {
            bool returnValue = false;
            if (myData != null)
            {
                try
                {
                    // Wrapped in a DataObject under its type's name, as Windows Forms does (Mono
                    // offers a bare object under no format).
                    Clipboard.SetDataObject(new DataObject(myData), remainOnClipboard);
                    returnValue = true;
                }
                catch
                {
                    Console.WriteLine("Could not copy data to clipboard.");
                }
            }

            return returnValue;
        }

        public static object GetPatientDataFromClipboard(Type format)
        {
            object returnValue = null;
            IDataObject iData = Clipboard.GetDataObject();
            // Data is looked up by the given type. Returns null when no data of that type is
            // present.
            if (iData.GetDataPresent(format))
            {
                returnValue = (object)iData.GetData(format);
            }
            return returnValue;
        }


    }
}
