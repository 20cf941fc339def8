/*
 * Defines an attribute that tags a class with a read-only flag saying whether it can be loaded,
 * set once through its constructor.
 */
using System;

namespace MELTAZA.ELNOREN.Data {
    public class LoadableCompatibilityAttribute : Attribute {
        private bool isLoadable;
        
        public LoadableCompatibilityAttribute(bool isLoadable) {
            this.isLoadable = isLoadable;
        }
        public bool IsLoadable { 
            get { return isLoadable; }
        }
    }
}
