/*
 * Holds one scene record's values in memory and mirrors each change into GDEDataManager under a
 * storage key made of the record key, an underscore and the field's key string. LoadFromDict fills
 * the fields from a dictionary and then calls LoadFromSavedData, which overlays any saved entries,
 * so saved values get the last word. Property setters write through to the manager only when the
 * value differs. The Reset methods have the manager restore defaults and then copy the restored
 * dictionary values back into the fields, and all of this depends on _key being set first by a
 * constructor or a load call.
 */
using System.Collections.Generic;


namespace GameDataEditor
{
    public class GDESceneDataData : IGDEData
    {
        /// <summary>
        /// Creates an unkeyed record; LoadFromDict or LoadFromSavedData must assign _key before
        /// setters or resets refer to a real record.
        /// </summary>
        public GDESceneDataData()
        {
            _key = string.Empty;
        }
        /// <summary>
        /// Sets only the key and reads nothing from storage; every field keeps its type default
        /// until a load call fills it.
        /// </summary>
        public GDESceneDataData( string key )
        {
            _key = key;
        }

        // Keys
        static string isunlcokKey = "isunlcok";
        /// <summary>
        /// Each key string serves twice: as the lookup name in the dictionary given to LoadFromDict
        /// or returned by Get, and as the suffix of the storage key used by the setters and
        /// LoadFromSavedData. Changing one of these strings changes which stored entries the record
        /// finds.
        /// </summary>
        static string OnlywatchadKey = "Onlywatchad";
        static string moneyKey = "money";
		static string viewIdKey = "viewId";
		static string itemSkinKey = "itemSkin";
		static string FreeModelevelKey = "FreeModelevel";
		static string lightKey = "light";
		static string sceneNameKey = "sceneName";
		static string usdKey = "usd";
		static string paykeyKey = "paykey";
		static string viewImageKey = "viewImage";
		static string roadTextureKey = "roadTexture";
		static string cliffTextureKey = "cliffTexture";
		static string groundTextureKey = "groundTexture";
		static string twoTextureKey = "twoTexture";
		static string bottomTextureKey = "bottomTexture";
		static string infoKey = "info";
		static string sceneShowNameKey = "sceneShowName";
		static string sceneStringKey = "sceneString";
		
		// Private Variables
		bool _isunlcok;
		/// <summary>
		/// These backing fields are the in-memory copies; the load and reset methods assign them
		/// directly, which bypasses the setters and so writes nothing to storage.
		/// </summary>
		bool _Onlywatchad;
		int _money;
		int _viewId;
		int _itemSkin;
		int _FreeModelevel;
		float _light;
		string _sceneName;
		string _usd;
		string _paykey;
		string _viewImage;
		string _roadTexture;
		string _cliffTexture;
		string _groundTexture;
		string _twoTexture;
		string _bottomTexture;
		string _info;
		string _sceneShowName;
		string _sceneString;
		
        /// <summary>
        /// Each property below follows one pattern: the getter returns the backing field, and the
        /// setter updates the field and the stored entry together.
        /// </summary>
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // Assigning the current value again does nothing, so repeated assignments of the
                // same value cause no storage writes.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    // For a record key of scene1 the entry written is scene1_isunlcok; every
                    // setter and LoadFromSavedData join record key and field key with the same
                    // underscore, so both sides must build the name the same way.
                    GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
                }
            }
        }
        public bool Onlywatchad
        {
            get
            {
                return _Onlywatchad;
            }
            set
            {
                if (_Onlywatchad != value)
                {
                    _Onlywatchad = value;
                    GDEDataManager.SetBool( _key + "_" + OnlywatchadKey, _Onlywatchad );
                }
            }
        }
        public int money
        {
            get
            {
                return _money;
            }
            set
            {
                if (_money != value)
                {
                    _money = value;
                    // For record key scene1 and a new value of 50, the manager receives SetInt
                    // with scene1_money and 50; assigning 50 again sends nothing.
                    GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
                }
            }
        }
        public int viewId
        {
            get
            {
                return _viewId;
            }
            set
            {
                if (_viewId != value)
                {
                    _viewId = value;
                    GDEDataManager.SetInt( _key + "_" + viewIdKey, _viewId );
                }
            }
        }
        public int itemSkin
        {
            get
            {
                return _itemSkin;
            }
            set
            {
                if (_itemSkin != value)
                {
                    _itemSkin = value;
                    GDEDataManager.SetInt( _key + "_" + itemSkinKey, _itemSkin );
                }
            }
        }
        public int FreeModelevel
        {
            get
            {
                return _FreeModelevel;
            }
            set
            {
                if (_FreeModelevel != value)
                {
                    _FreeModelevel = value;
                    GDEDataManager.SetInt( _key + "_" + FreeModelevelKey, _FreeModelevel );
                }
            }
        }
        public float light
        {
            get
            {
                return _light;
            }
            set
            {
                // Float comparison is exact, so any change in the value, however small, triggers a
                // write.
                if (_light != value)
                {
                    _light = value;
                    GDEDataManager.SetFloat( _key + "_" + lightKey, _light );
                }
            }
        }
        public string sceneName
        {
            get
            {
                return _sceneName;
            }
            set
            {
                // String != compares contents, not references, so an equal string built elsewhere
                // causes no write, while a change to or from null does.
                if (_sceneName != value)
                {
                    _sceneName = value;
                    GDEDataManager.SetString( _key + "_" + sceneNameKey, _sceneName );
                }
            }
        }
        public string usd
        {
            get
            {
                return _usd;
            }
            set
            {
                if (_usd != value)
                {
                    _usd = value;
                    GDEDataManager.SetString( _key + "_" + usdKey, _usd );
                }
            }
        }
        public string paykey
        {
            get
            {
                return _paykey;
            }
            set
            {
                if (_paykey != value)
                {
                    _paykey = value;
                    GDEDataManager.SetString( _key + "_" + paykeyKey, _paykey );
                }
            }
        }
        public string viewImage
        {
            get
            {
                return _viewImage;
            }
            set
            {
                if (_viewImage != value)
                {
                    _viewImage = value;
                    GDEDataManager.SetString( _key + "_" + viewImageKey, _viewImage );
                }
            }
        }
        public string roadTexture
        {
            get
            {
                return _roadTexture;
            }
            set
            {
                if (_roadTexture != value)
                {
                    _roadTexture = value;
                    GDEDataManager.SetString( _key + "_" + roadTextureKey, _roadTexture );
                }
            }
        }
        public string cliffTexture
        {
            get
            {
                return _cliffTexture;
            }
            set
            {
                if (_cliffTexture != value)
                {
                    _cliffTexture = value;
                    GDEDataManager.SetString( _key + "_" + cliffTextureKey, _cliffTexture );
                }
            }
        }
        public string groundTexture
        {
            get
            {
                return _groundTexture;
            }
            set
            {
                if (_groundTexture != value)
                {
                    _groundTexture = value;
                    GDEDataManager.SetString( _key + "_" + groundTextureKey, _groundTexture );
                }
            }
        }
        public string twoTexture
        {
            get
            {
                return _twoTexture;
            }
            set
            {
                if (_twoTexture != value)
                {
                    _twoTexture = value;
                    GDEDataManager.SetString( _key + "_" + twoTextureKey, _twoTexture );
                }
            }
        }
        public string bottomTexture
        {
            get
            {
                return _bottomTexture;
            }
            set
            {
                if (_bottomTexture != value)
                {
                    _bottomTexture = value;
                    GDEDataManager.SetString( _key + "_" + bottomTextureKey, _bottomTexture );
                }
            }
        }
        public string info
        {
            get
            {
                return _info;
            }
            set
            {
                if (_info != value)
                {
                    _info = value;
                    GDEDataManager.SetString( _key + "_" + infoKey, _info );
                }
            }
        }
        public string sceneShowName
        {
            get
            {
                return _sceneShowName;
            }
            set
            {
                if (_sceneShowName != value)
                {
                    _sceneShowName = value;
                    GDEDataManager.SetString( _key + "_" + sceneShowNameKey, _sceneShowName );
                }
            }
        }
        public string sceneString
        {
            get
            {
                return _sceneString;
            }
            set
            {
                if (_sceneString != value)
                {
                    _sceneString = value;
                    GDEDataManager.SetString( _key + "_" + sceneStringKey, _sceneString );
                }
            }
        }

		/// <summary>
		/// Fills the record from a dictionary keyed by the short key strings, then lets saved
		/// entries override it; ResetAll also comes through here after restoring defaults.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			// The key is assigned before the null check so both branches leave the record keyed to
			// dataKey.
			_key = dataKey;
			// With no dictionary, the fields keep their current values and only saved entries can
			// change them.
			if(dict == null )
			{
				LoadFromSavedData(dataKey);
				return;
			}
			// Each field is passed as out, so the call must assign it whether or not the key is in
			// the dictionary; values held before this call do not survive these lines.
			dict.TryGetBool( isunlcokKey , out _isunlcok );
			dict.TryGetBool( OnlywatchadKey , out _Onlywatchad );
			dict.TryGetInt( moneyKey , out _money );
			dict.TryGetInt( viewIdKey , out _viewId );
			dict.TryGetInt( itemSkinKey , out _itemSkin );
			dict.TryGetInt( FreeModelevelKey , out _FreeModelevel );
			dict.TryGetFloat( lightKey , out _light );
			dict.TryGetString( sceneNameKey , out _sceneName );
			dict.TryGetString( usdKey , out _usd );
			dict.TryGetString( paykeyKey , out _paykey );
			dict.TryGetString( viewImageKey , out _viewImage );
			dict.TryGetString( roadTextureKey , out _roadTexture );
			dict.TryGetString( cliffTextureKey , out _cliffTexture );
			dict.TryGetString( groundTextureKey , out _groundTexture );
			dict.TryGetString( twoTextureKey , out _twoTexture );
			dict.TryGetString( bottomTextureKey , out _bottomTexture );
			dict.TryGetString( infoKey , out _info );
			dict.TryGetString( sceneShowNameKey , out _sceneShowName );
			dict.TryGetString( sceneStringKey , out _sceneString );
			// Runs after the dictionary reads so the values just read are what the saved-data
			// lookups receive as their second argument.
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Reads each field's stored entry under the composite key, handing the manager the field's
		/// current value as the second argument; called alone it works from whatever the fields
		/// hold, and called through LoadFromDict it works from the dictionary values.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			// With _key scene1 and _isunlcok false from the dictionary, this lookup asks for
			// scene1_isunlcok and passes false along with it.
			_isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
			_Onlywatchad = GDEDataManager.GetBool( _key + "_" + OnlywatchadKey, _Onlywatchad );
			_money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
			_viewId = GDEDataManager.GetInt( _key + "_" + viewIdKey, _viewId );
			_itemSkin = GDEDataManager.GetInt( _key + "_" + itemSkinKey, _itemSkin );
			_FreeModelevel = GDEDataManager.GetInt( _key + "_" + FreeModelevelKey, _FreeModelevel );
			_light = GDEDataManager.GetFloat( _key + "_" + lightKey, _light );
			_sceneName = GDEDataManager.GetString( _key + "_" + sceneNameKey, _sceneName );
			_usd = GDEDataManager.GetString( _key + "_" + usdKey, _usd );
			_paykey = GDEDataManager.GetString( _key + "_" + paykeyKey, _paykey );
			_viewImage = GDEDataManager.GetString( _key + "_" + viewImageKey, _viewImage );
			_roadTexture = GDEDataManager.GetString( _key + "_" + roadTextureKey, _roadTexture );
			_cliffTexture = GDEDataManager.GetString( _key + "_" + cliffTextureKey, _cliffTexture );
			_groundTexture = GDEDataManager.GetString( _key + "_" + groundTextureKey, _groundTexture );
			_twoTexture = GDEDataManager.GetString( _key + "_" + twoTextureKey, _twoTexture );
			_bottomTexture = GDEDataManager.GetString( _key + "_" + bottomTextureKey, _bottomTexture );
			_info = GDEDataManager.GetString( _key + "_" + infoKey, _info );
			_sceneShowName = GDEDataManager.GetString( _key + "_" + sceneShowNameKey, _sceneShowName );
			_sceneString = GDEDataManager.GetString( _key + "_" + sceneStringKey, _sceneString );
		}

		/// <summary>
		/// Restores one field: the manager resets the entry for this record and key, then the field
		/// is refreshed from the manager's dictionary for the record. Unlike ResetAll, it does not
		/// call LoadFromSavedData afterwards.
		/// </summary>
		public void Reset_isunlcok()
		{
			// The reset must come before Get so the dictionary fetched next already reflects the
			// default.
			GDEDataManager.ResetToDefault( _key, isunlcokKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			// Only this one field is copied back; every other field keeps its in-memory value even
			// though the whole dictionary was fetched.
			values.TryGetBool(isunlcokKey, out _isunlcok);
		}
		public void Reset_Onlywatchad()
		{
			GDEDataManager.ResetToDefault( _key, OnlywatchadKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetBool(OnlywatchadKey, out _Onlywatchad);
		}
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault( _key, moneyKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetInt(moneyKey, out _money);
		}
		public void Reset_viewId()
		{
			GDEDataManager.ResetToDefault( _key, viewIdKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetInt(viewIdKey, out _viewId);
		}
		public void Reset_itemSkin()
		{
			GDEDataManager.ResetToDefault( _key, itemSkinKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetInt(itemSkinKey, out _itemSkin);
		}
		public void Reset_FreeModelevel()
		{
			GDEDataManager.ResetToDefault( _key, FreeModelevelKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetInt(FreeModelevelKey, out _FreeModelevel);
		}
		/// <summary>
		/// Same reset-then-fetch sequence for the float field; the remaining Reset methods differ
		/// only in key string and TryGet type.
		/// </summary>
		public void Reset_light()
		{
			GDEDataManager.ResetToDefault( _key, lightKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(lightKey, out _light);
		}
		public void Reset_sceneName()
		{
			GDEDataManager.ResetToDefault( _key, sceneNameKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(sceneNameKey, out _sceneName);
		}
		public void Reset_usd()
		{
			GDEDataManager.ResetToDefault( _key, usdKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(usdKey, out _usd);
		}
		public void Reset_paykey()
		{
			GDEDataManager.ResetToDefault( _key, paykeyKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(paykeyKey, out _paykey);
		}
		public void Reset_viewImage()
		{
			GDEDataManager.ResetToDefault( _key, viewImageKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(viewImageKey, out _viewImage);
		}
		public void Reset_roadTexture()
		{
			GDEDataManager.ResetToDefault( _key, roadTextureKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(roadTextureKey, out _roadTexture);
		}
		public void Reset_cliffTexture()
		{
			GDEDataManager.ResetToDefault( _key, cliffTextureKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(cliffTextureKey, out _cliffTexture);
		}
		public void Reset_groundTexture()
		{
			GDEDataManager.ResetToDefault( _key, groundTextureKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(groundTextureKey, out _groundTexture);
		}
		public void Reset_twoTexture()
		{
			GDEDataManager.ResetToDefault( _key, twoTextureKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(twoTextureKey, out _twoTexture);
		}
		public void Reset_bottomTexture()
		{
			GDEDataManager.ResetToDefault( _key, bottomTextureKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(bottomTextureKey, out _bottomTexture);
		}
		public void Reset_info()
		{
			GDEDataManager.ResetToDefault( _key, infoKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(infoKey, out _info);
		}
		public void Reset_sceneShowName()
		{
			GDEDataManager.ResetToDefault( _key, sceneShowNameKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(sceneShowNameKey, out _sceneShowName);
		}
		/// <summary>
		/// Last single-field reset; a new field needs its own key string, backing field, property,
		/// a line in both load methods, a Reset method and a line in ResetAll to behave like the
		/// rest.
		/// </summary>
		public void Reset_sceneString()
		{
			GDEDataManager.ResetToDefault( _key, sceneStringKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(sceneStringKey, out _sceneString);
		}

		/// <summary>
		/// Resets all nineteen keys of this record to default, then reloads every field in one pass
		/// instead of calling the single-field Reset methods.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, isunlcokKey );
			GDEDataManager.ResetToDefault( _key, sceneNameKey );
			GDEDataManager.ResetToDefault( _key, moneyKey );
			GDEDataManager.ResetToDefault( _key, OnlywatchadKey );
			GDEDataManager.ResetToDefault( _key, usdKey );
			GDEDataManager.ResetToDefault( _key, paykeyKey );
			GDEDataManager.ResetToDefault( _key, viewIdKey );
			GDEDataManager.ResetToDefault( _key, viewImageKey );
			GDEDataManager.ResetToDefault( _key, roadTextureKey );
			GDEDataManager.ResetToDefault( _key, cliffTextureKey );
			GDEDataManager.ResetToDefault( _key, groundTextureKey );
			GDEDataManager.ResetToDefault( _key, twoTextureKey );
			GDEDataManager.ResetToDefault( _key, bottomTextureKey );
			GDEDataManager.ResetToDefault( _key, itemSkinKey );
			GDEDataManager.ResetToDefault( _key, lightKey );
			GDEDataManager.ResetToDefault( _key, infoKey );
			GDEDataManager.ResetToDefault( _key, sceneShowNameKey );
			GDEDataManager.ResetToDefault( _key, sceneStringKey );
			GDEDataManager.ResetToDefault( _key, FreeModelevelKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			// Reloading through LoadFromDict reads every field from the fetched dictionary and
			// then runs LoadFromSavedData, so the fields end with whatever the manager reports for
			// each composite key after the resets.
			LoadFromDict(_key, values);
		}
    }
}
