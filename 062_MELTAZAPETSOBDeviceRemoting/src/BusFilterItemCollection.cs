/*
 * Typed list of BusFilterItem built on CollectionBase. Add skips null silently, and Contains and
 * Remove find items by reference, since BusFilterItem does not override Equals.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace MELTAZA.PETS.OBDeviceRemoting
{
    public class BusFilterItemCollection : CollectionBase
    {
        public void Add(BusFilterItem item)
        {
            if (item == null) return;
            List.Add(item);
        }

        public bool Contains(BusFilterItem item)
        { return List.Contains(item); }



        public void Remove(BusFilterItem item)
        {
            List.Remove(item);
        }

        public BusFilterItem this[int index]
        {
            get { return (BusFilterItem)List[index]; }
            set { List[index] = value; }
        }
    }
}
