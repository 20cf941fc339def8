/*
 * Abstract base for IObPlugin implementations that keeps plugin identity and settings in protected
 * fields. Identifier, Name and Loadable are read-only to callers, so only this class or subclasses
 * can change them, while language, root path and shared application settings can be assigned from
 * outside.
 */
using System;
using MELTAZA.ELNOREN.Applications;

namespace MELTAZA.ELNOREN.Tools
{
    /// <summary>
    /// OB插件基类
    /// </summary>
    public abstract class ObPlugin : IObPlugin
    {
        protected string myIdentifier;
        protected string myName;
        protected string myLanguage;
        protected string myRootPath;
        /// <summary>
        /// Not set by the constructor, so it stays false until a subclass assigns it.
        /// </summary>
        protected bool myLoadable;
        /// <summary>
        /// Null until a caller assigns CommonAppSettings.
        /// </summary>
        protected IApplicationSettings myCommonAppSettings;

        /// <summary>
        /// 构造函数
        /// </summary>
        protected ObPlugin()
        {
            // Strings start empty rather than null, so the getters return empty strings before
            // anything sets them.
            myIdentifier = String.Empty;
            myName = String.Empty;
            myLanguage = String.Empty;
            myRootPath = String.Empty;
        }

        /// <summary>
        /// No setter, so only subclasses can change this through myLoadable.
        /// </summary>
        public bool Loadable
        {
            get
            {
                return this.myLoadable;
            }
        }

        public string Identifier
        {
            get { return myIdentifier; }
        }

        public string Name
        {
            get { return myName; }
        }

        public IApplicationSettings CommonAppSettings
        {
            get { return myCommonAppSettings; }
            set { myCommonAppSettings = value; }
        }

        public string Language
        {
            get { return myLanguage; }
            set { myLanguage = value; }
        }

        public string RootPath
        {
            get { return myRootPath; }
            set { myRootPath = value; }
        }
    }
}
