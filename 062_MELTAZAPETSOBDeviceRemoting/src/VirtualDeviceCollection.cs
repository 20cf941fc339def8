/*
 * Typed list of VirtualDevice on CollectionBase that raises ItemInserted with the new device after
 * each item is added or inserted.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    public class VirtualDeviceCollection : System.Collections.CollectionBase
    {

        public event VirtualDeviceCollection_DeviceInserted ItemInserted;

        public void Add(VirtualDevice device)
        {
            List.Add(device);
        }


        public bool Contains(VirtualDevice device)
        { return List.Contains(device); }



        public void Remove(VirtualDevice device)
        {
            List.Remove(device);
        }

        public VirtualDevice this[int index]
        {
            get { return (VirtualDevice)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// CollectionBase calls this after Add and Insert but not when the indexer replaces an
        /// item, so replacements raise no ItemInserted.
        /// </summary>
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            if (ItemInserted != null) ItemInserted((MELTAZA.PETS.OBDeviceRemoting.VirtualDevice)value);
            
        }
    }
}
