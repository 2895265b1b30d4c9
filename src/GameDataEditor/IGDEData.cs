using System.Collections.Generic;

namespace GameDataEditor
{
    /// <summary>
    /// The base class for the generated records; it holds the key that prefixes every saved name.
    /// </summary>
    public abstract class IGDEData
    {
        /// <summary>
        /// The loader codegen will create an override of this function to fill the fields from the
        /// immutable data created from the editor.
        /// </summary>
        public abstract void LoadFromDict( string key, Dictionary<string, object> dict );
        
        /// <summary>
        /// The saved data codegen will create an override of this function to read any
        /// changed data from the saved data.
        /// </summary>        
        public abstract void LoadFromSavedData( string key );

        protected IGDEData()
        {
        }
        
        public string Key
        {
            get
            {
                return _key;
            } 

            // The setter is private, so derived records change the key through the protected _key
            // field instead.
            private set
            {
                _key = value;
            } 
        }

        protected string _key;
    }
}
