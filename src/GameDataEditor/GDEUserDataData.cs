/*
 * Keeps eight values of one record in memory and writes each change through to GDEDataManager
 * under the record key joined by an underscore to the field's key string. LoadFromDict reads the
 * fields from a dictionary and then LoadFromSavedData overlays saved entries; setters write only
 * when the value changes. The Reset methods restore defaults through the manager and copy them
 * back, so _key must be set before any of them run.
 */
using System.Collections.Generic;


namespace GameDataEditor
{
    public class GDEUserDataData : IGDEData
    {
        /// <summary>
        /// The key starts empty; a load call must assign it before setters or resets point at this
        /// record.
        /// </summary>
        public GDEUserDataData()
        {
            _key = string.Empty;
        }
        /// <summary>
        /// Assigns only the key and reads nothing; fields hold type defaults until a load call
        /// fills them.
        /// </summary>
        public GDEUserDataData( string key )
        {
            _key = key;
        }

        // Keys
        static string moneyKey = "money";
        /// <summary>
        /// As in the scene record, each string is both the dictionary lookup name and the suffix of
        /// the storage key, so it must match what was stored.
        /// </summary>
        static string nowlevelKey = "nowlevel";
        static string gameOilKey = "gameOil";
        static string MaxOilKey = "MaxOil";
        static string oilAddTimeKey = "oilAddTime";
        static string oilUseEmptyTimeKey = "oilUseEmptyTime";
        static string nowcarKey = "nowcar";
        static string nowSceneKey = "nowScene";
        
		// Private Variables
		int _money;
		int _nowlevel;
		float _gameOil;
		float _MaxOil;
		float _oilAddTime;
		float _oilUseEmptyTime;
		string _nowcar;
		string _nowScene;
		
        /// <summary>
        /// With record key user1, setting 200 sends SetInt with user1_money and 200; setting 200
        /// again sends nothing.
        /// </summary>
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
                    GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
                }
            }
        }
        public int nowlevel
        {
            get
            {
                return _nowlevel;
            }
            set
            {
                if (_nowlevel != value)
                {
                    _nowlevel = value;
                    GDEDataManager.SetInt( _key + "_" + nowlevelKey, _nowlevel );
                }
            }
        }
        /// <summary>
        /// Float equality is exact; NaN never compares equal to itself, so assigning NaN writes on
        /// every assignment.
        /// </summary>
        public float gameOil
        {
            get
            {
                return _gameOil;
            }
            set
            {
                if (_gameOil != value)
                {
                    _gameOil = value;
                    GDEDataManager.SetFloat( _key + "_" + gameOilKey, _gameOil );
                }
            }
        }
        public float MaxOil
        {
            get
            {
                return _MaxOil;
            }
            set
            {
                if (_MaxOil != value)
                {
                    _MaxOil = value;
                    GDEDataManager.SetFloat( _key + "_" + MaxOilKey, _MaxOil );
                }
            }
        }
        public float oilAddTime
        {
            get
            {
                return _oilAddTime;
            }
            set
            {
                if (_oilAddTime != value)
                {
                    _oilAddTime = value;
                    GDEDataManager.SetFloat( _key + "_" + oilAddTimeKey, _oilAddTime );
                }
            }
        }
        public float oilUseEmptyTime
        {
            get
            {
                return _oilUseEmptyTime;
            }
            set
            {
                if (_oilUseEmptyTime != value)
                {
                    _oilUseEmptyTime = value;
                    GDEDataManager.SetFloat( _key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime );
                }
            }
        }
        /// <summary>
        /// Compared by string contents; a change to or from null counts as a change and is written.
        /// </summary>
        public string nowcar
        {
            get
            {
                return _nowcar;
            }
            set
            {
                if (_nowcar != value)
                {
                    _nowcar = value;
                    GDEDataManager.SetString( _key + "_" + nowcarKey, _nowcar );
                }
            }
        }
        public string nowScene
        {
            get
            {
                return _nowScene;
            }
            set
            {
                if (_nowScene != value)
                {
                    _nowScene = value;
                    GDEDataManager.SetString( _key + "_" + nowSceneKey, _nowScene );
                }
            }
        }

		/// <summary>
		/// Fills the fields from the dictionary, then gives saved entries the final say through
		/// LoadFromSavedData.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			// A null dictionary skips the dictionary step, so only saved entries can change the
			// current field values.
			if(dict == null )
			{
				LoadFromSavedData(dataKey);
				return;
			}
			// The out arguments make each call assign its field, replacing any earlier value
			// before the saved-data pass.
			dict.TryGetInt( moneyKey , out _money );
			dict.TryGetInt( nowlevelKey , out _nowlevel );
			dict.TryGetFloat( gameOilKey , out _gameOil );
			dict.TryGetFloat( MaxOilKey , out _MaxOil );
			dict.TryGetFloat( oilAddTimeKey , out _oilAddTime );
			dict.TryGetFloat( oilUseEmptyTimeKey , out _oilUseEmptyTime );
			dict.TryGetString( nowcarKey , out _nowcar );
			dict.TryGetString( nowSceneKey , out _nowScene );
			LoadFromSavedData(dataKey);
		}

		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			// Each lookup passes the field's current value alongside the composite key, for
			// example user1_nowlevel together with the level just read from the dictionary.
			_money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
			_nowlevel = GDEDataManager.GetInt( _key + "_" + nowlevelKey, _nowlevel );
			_gameOil = GDEDataManager.GetFloat( _key + "_" + gameOilKey, _gameOil );
			_MaxOil = GDEDataManager.GetFloat( _key + "_" + MaxOilKey, _MaxOil );
			_oilAddTime = GDEDataManager.GetFloat( _key + "_" + oilAddTimeKey, _oilAddTime );
			_oilUseEmptyTime = GDEDataManager.GetFloat( _key + "_" + oilUseEmptyTimeKey, _oilUseEmptyTime );
			_nowcar = GDEDataManager.GetString( _key + "_" + nowcarKey, _nowcar );
			_nowScene = GDEDataManager.GetString( _key + "_" + nowSceneKey, _nowScene );
		}

		/// <summary>
		/// Resets the stored entry, fetches the record's dictionary and copies back only money;
		/// saved entries are not reapplied here.
		/// </summary>
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault( _key, moneyKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetInt(moneyKey, out _money);
		}
		public void Reset_nowlevel()
		{
			GDEDataManager.ResetToDefault( _key, nowlevelKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetInt(nowlevelKey, out _nowlevel);
		}
		public void Reset_gameOil()
		{
			GDEDataManager.ResetToDefault( _key, gameOilKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(gameOilKey, out _gameOil);
		}
		public void Reset_MaxOil()
		{
			GDEDataManager.ResetToDefault( _key, MaxOilKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(MaxOilKey, out _MaxOil);
		}
		public void Reset_oilAddTime()
		{
			GDEDataManager.ResetToDefault( _key, oilAddTimeKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(oilAddTimeKey, out _oilAddTime);
		}
		public void Reset_oilUseEmptyTime()
		{
			GDEDataManager.ResetToDefault( _key, oilUseEmptyTimeKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(oilUseEmptyTimeKey, out _oilUseEmptyTime);
		}
		public void Reset_nowcar()
		{
			GDEDataManager.ResetToDefault( _key, nowcarKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(nowcarKey, out _nowcar);
		}
		public void Reset_nowScene()
		{
			GDEDataManager.ResetToDefault( _key, nowSceneKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetString(nowSceneKey, out _nowScene);
		}

		/// <summary>
		/// Resets all eight keys, then reloads every field through LoadFromDict, which also runs
		/// LoadFromSavedData.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault( _key, moneyKey );
			GDEDataManager.ResetToDefault( _key, nowlevelKey );
			GDEDataManager.ResetToDefault( _key, nowcarKey );
			GDEDataManager.ResetToDefault( _key, nowSceneKey );
			GDEDataManager.ResetToDefault( _key, gameOilKey );
			GDEDataManager.ResetToDefault( _key, MaxOilKey );
			GDEDataManager.ResetToDefault( _key, oilAddTimeKey );
			GDEDataManager.ResetToDefault( _key, oilUseEmptyTimeKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			// Get must come after the resets so the dictionary passed on reflects them.
			LoadFromDict(_key, values);
		}
    }
}
