/*
 * Holds a Bluetooth device name and a lower-cased address, and orders devices by name alone so
 * lists of them can be sorted.
 */
using System;
using MELTAZA.PETS.OBDeviceRemoting;

namespace MELTAZA.Vienna.OBComLib
{
    public class BluetoothDevice : IComparable<BluetoothDevice> 
    {
        public string Name;
        private string address;

        public BluetoothDevice(string name, string address)
        {
            Name = name;
            Address = address.ToLower();
        }

        /// <summary>
        /// Uses String.Compare on Name only, so devices with equal names sort as equal whatever
        /// their address.
        /// </summary>
        public int CompareTo(BluetoothDevice obj)
        {
            int cmp = String.Compare(Name, obj.Name);
            return cmp;
        }

        public string Address
        {
            get
            {
                return address;
            }
            set
            {
                address = value.ToLower();
            }
        }
    }
}
