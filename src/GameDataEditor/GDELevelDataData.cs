/*
 * Holds one level's values in memory and writes each one through GDEDataManager as soon as it
 * changes. Loading takes two steps: LoadFromDict copies the editor values out of a record
 * dictionary, then LoadFromSavedData lays saved values over them, each read falling back to the
 * field it replaces. Every saved name is built from _key, so the key set by either load method
 * decides where all later writes go. The positions list does not save itself when changed; only
 * Set_positions stores it. The Reset methods clear saved names and read the editor values back
 * into the fields.
 */
using System.Collections.Generic;
using UnityEngine;


namespace GameDataEditor
{
    /// <summary>
    /// One level's record: unlock flag, hp, time, three star thresholds, the level's money and
    /// the price of each pickup, the best stars and the car's path, saved under
    /// "&lt;key&gt;_&lt;field&gt;" like the other records.
    /// </summary>
    public class GDELevelDataData : IGDEData
    {
        public GDELevelDataData()
        {
            _key = string.Empty;
        }
        /// <summary>
        /// The key prefixes every saved name, so a record with key Level3 stores hp as Level3_hp
        /// and Time as Level3_Time.
        /// </summary>
        public GDELevelDataData( string key )
        {
            _key = key;
        }

        // Keys
        static string isunlcokKey = "isunlcok";
        /// <summary>
        /// These strings form the saved names; changing one, including "Time" with its capital
        /// letter, loses values already saved.
        /// </summary>
        static string hpKey = "hp";
        static string TimeKey = "Time";
        static string g3stKey = "g3st";
        static string g2stKey = "g2st";
        static string g1stKey = "g1st";
        static string moneyKey = "money";
        static string exmoneyKey = "exmoney";
        static string nowStarsKey = "nowStars";
        static string positionsKey = "positions";
        
		// Private Variables
		bool _isunlcok;
		int _hp;
		float _Time;
		float _g3st;
		float _g2st;
		float _g1st;
		int _money;
		int _exmoney;
		int _nowStars;
		
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // A write happens only when the value differs, so assigning the same value again
                // stores nothing; after a Reset, assigning the restored default also writes
                // nothing.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool( _key + "_" + isunlcokKey, _isunlcok );
                }
            }
        }
        public int hp
        {
            get
            {
                return _hp;
            }
            set
            {
                if (_hp != value)
                {
                    _hp = value;
                    GDEDataManager.SetInt( _key + "_" + hpKey, _hp );
                }
            }
        }
        public float Time
        {
            get
            {
                return _Time;
            }
            set
            {
                // An exact float comparison decides whether Time is saved, so any difference at
                // all triggers a write.
                if (_Time != value)
                {
                    _Time = value;
                    GDEDataManager.SetFloat( _key + "_" + TimeKey, _Time );
                }
            }
        }
        public float g3st
        {
            get
            {
                return _g3st;
            }
            set
            {
                if (_g3st != value)
                {
                    _g3st = value;
                    GDEDataManager.SetFloat( _key + "_" + g3stKey, _g3st );
                }
            }
        }
        public float g2st
        {
            get
            {
                return _g2st;
            }
            set
            {
                if (_g2st != value)
                {
                    _g2st = value;
                    GDEDataManager.SetFloat( _key + "_" + g2stKey, _g2st );
                }
            }
        }
        public float g1st
        {
            get
            {
                return _g1st;
            }
            set
            {
                if (_g1st != value)
                {
                    _g1st = value;
                    GDEDataManager.SetFloat( _key + "_" + g1stKey, _g1st );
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
                    GDEDataManager.SetInt( _key + "_" + moneyKey, _money );
                }
            }
        }
        public int exmoney
        {
            get
            {
                return _exmoney;
            }
            set
            {
                if (_exmoney != value)
                {
                    _exmoney = value;
                    GDEDataManager.SetInt( _key + "_" + exmoneyKey, _exmoney );
                }
            }
        }
        public int nowStars
        {
            get
            {
                return _nowStars;
            }
            set
            {
                if (_nowStars != value)
                {
                    _nowStars = value;
                    GDEDataManager.SetInt( _key + "_" + nowStarsKey, _nowStars );
                }
            }
        }

        /// <summary>
        /// Changing this list or its items stores nothing by itself; call Set_positions after
        /// editing it, or the saved path keeps its old points.
        /// </summary>
        public List<Vector3> positions;
        public void Set_positions()
        {
            // The whole list is written under a single saved name, not one name per point.
            GDEDataManager.SetVector3List( _key + "_" + positionsKey, positions );
        }

		/// <summary>
		/// Editor values first, then saved values on top; swapping the two steps would let editor
		/// data overwrite the player's progress.
		/// </summary>
		public override void LoadFromDict( string dataKey, Dictionary<string, object> dict )
		{
			_key = dataKey;
			// With no editor record the fields keep whatever they hold now, and those values
			// become the fallbacks for the saved reads.
			if(dict == null )
			{
				LoadFromSavedData(dataKey);
				return;
			}
			// These reads fill the backing fields directly rather than going through the setters,
			// so loading triggers no writes.
			dict.TryGetBool( isunlcokKey , out _isunlcok );
			dict.TryGetInt( hpKey , out _hp );
			dict.TryGetFloat( TimeKey , out _Time );
			dict.TryGetFloat( g3stKey , out _g3st );
			dict.TryGetFloat( g2stKey , out _g2st );
			dict.TryGetFloat( g1stKey , out _g1st );
			dict.TryGetInt( moneyKey , out _money );
			dict.TryGetInt( exmoneyKey , out _exmoney );
			dict.TryGetInt( nowStarsKey , out _nowStars );
			dict.TryGetVector3List( positionsKey , out positions );
			// The same dataKey is passed on, so the saved values are looked up under the key just
			// assigned to _key.
			LoadFromSavedData(dataKey);
		}

		/// <summary>
		/// Each read falls back to the current field value when nothing is saved under
		/// "&lt;key&gt;_&lt;field&gt;".
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			// The key is set here as well, so calling this method on its own still points later
			// setter writes at this record.
			_key = dataKey;
			_isunlcok = GDEDataManager.GetBool( _key + "_" + isunlcokKey, _isunlcok );
			_hp = GDEDataManager.GetInt( _key + "_" + hpKey, _hp );
			_Time = GDEDataManager.GetFloat( _key + "_" + TimeKey, _Time );
			_g3st = GDEDataManager.GetFloat( _key + "_" + g3stKey, _g3st );
			_g2st = GDEDataManager.GetFloat( _key + "_" + g2stKey, _g2st );
			_g1st = GDEDataManager.GetFloat( _key + "_" + g1stKey, _g1st );
			_money = GDEDataManager.GetInt( _key + "_" + moneyKey, _money );
			_exmoney = GDEDataManager.GetInt( _key + "_" + exmoneyKey, _exmoney );
			_nowStars = GDEDataManager.GetInt( _key + "_" + nowStarsKey, _nowStars );
			// Unlike the other fields, positions is a reference, so after this line the field may
			// refer to a different list from the one held before.
			positions = GDEDataManager.GetVector3List( _key + "_" + positionsKey, positions );
		}

		/// <summary>
		/// Restores one field from the editor data after clearing its saved value, without writing
		/// it back.
		/// </summary>
		public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault( _key, isunlcokKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			// Only this one field is read back, so every other field keeps its in-memory value,
			// even when that differs from the record.
			values.TryGetBool(isunlcokKey, out _isunlcok);
		}
		public void Reset_hp()
		{
			// The same three steps as Reset_isunlcok: clear the saved hp, fetch the editor record,
			// and read hp back into the field.
			GDEDataManager.ResetToDefault( _key, hpKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetInt(hpKey, out _hp);
		}
		public void Reset_Time()
		{
			GDEDataManager.ResetToDefault( _key, TimeKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(TimeKey, out _Time);
		}
		public void Reset_g3st()
		{
			GDEDataManager.ResetToDefault( _key, g3stKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(g3stKey, out _g3st);
		}
		public void Reset_g2st()
		{
			GDEDataManager.ResetToDefault( _key, g2stKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(g2stKey, out _g2st);
		}
		public void Reset_g1st()
		{
			GDEDataManager.ResetToDefault( _key, g1stKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			values.TryGetFloat(g1stKey, out _g1st);
		}

		/// <summary>
		/// Clears every saved field for this level, then reloads editor values; a field added later
		/// must be added here too, or its saved value survives the reset.
		/// </summary>
		public void ResetAll()
		{
			// All ten saved names are cleared before the reload, so LoadFromSavedData, which runs
			// at the end of LoadFromDict, falls back to the editor values for each field.
			GDEDataManager.ResetToDefault( _key, isunlcokKey );
			GDEDataManager.ResetToDefault( _key, TimeKey );
			GDEDataManager.ResetToDefault( _key, g3stKey );
			GDEDataManager.ResetToDefault( _key, g2stKey );
			GDEDataManager.ResetToDefault( _key, g1stKey );
			GDEDataManager.ResetToDefault( _key, hpKey );
			GDEDataManager.ResetToDefault( _key, moneyKey );
			GDEDataManager.ResetToDefault( _key, exmoneyKey );
			GDEDataManager.ResetToDefault( _key, nowStarsKey );
			GDEDataManager.ResetToDefault( _key, positionsKey );
			Dictionary<string, object> values;
			GDEDataManager.Get(_key, out values);
			// This goes through the full load path, which sets _key again and also reloads
			// positions; if Get yields no dictionary, LoadFromDict skips the editor copy and only
			// reads saved data.
			LoadFromDict(_key, values);
		}
    }
}
