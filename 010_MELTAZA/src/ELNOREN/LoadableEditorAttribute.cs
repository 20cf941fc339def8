using System;

namespace MELTAZA.ELNOREN
{
    /// <summary>
    /// Marks an editor class as one that a job type's definition may load (true) or not (false).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LoadableEditorAttribute : Attribute
    {
        private readonly bool loadable;

        public LoadableEditorAttribute(bool loadable)
        {
            this.loadable = loadable;
        }

        public bool Loadable
        {
            get { return loadable; }
        }
    }
}
