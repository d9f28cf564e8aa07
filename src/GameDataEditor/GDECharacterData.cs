/*
 * Caches one Character record, two ints and a bool, with each property forwarding a changed value
 * to GDEDataManager under _key and its key string. LoadFromDict reads the dictionary into the
 * fields, then LoadFromSavedData replaces them with GetInt and GetBool results, passing the
 * current values as third argument. SaveToDict writes the values back out under the schema name
 * Character.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
		/// <summary>
		/// Cached copy of one Character item. The properties write through to GDEDataManager when
		/// they change.
		/// </summary>
		public class GDECharacterData : IGDEData
		{
		
			private int _bullet_level;
			private int _Unlockneed;
			private bool _isLock;

			private static string bullet_levelKey = "bullet_level";
			private static string UnlockneedKey = "Unlockneed";
			private static string isLockKey = "isLock";

		public GDECharacterData(string key) : base(key)
		{
			GDEDataManager.RegisterItem(this.SchemaName<GDECharacterData>(), key);
		}

        public int bullet_level
        {
			get 
			{
				return _bullet_level;
			}
			set
			{
				// Unchanged values are not forwarded: setting bullet_level from 2 to 2 makes no
				// SetInt call, while 2 to 3 stores 3 and passes it on.
				if(_bullet_level != value)
				{
					_bullet_level = value;
					GDEDataManager.SetInt( _key, bullet_levelKey, _bullet_level);
				}
			}
		}
        public int Unlockneed
        {
			get 
			{
				return _Unlockneed;
			}
			set
			{
				if(_Unlockneed != value)
				{
					_Unlockneed = value;
					GDEDataManager.SetInt( _key, UnlockneedKey, _Unlockneed);
				}
			}
		}
        public bool isLock
        {
			get 
			{
				return _isLock;
			}
			set
			{
				if(_isLock != value)
				{
					_isLock = value;
					GDEDataManager.SetBool( _key, isLockKey, _isLock);
				}
			}
		}

		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			
			dict.Add("_gdeSchema","Character");

			dict.Merge(true, 
				this.bullet_level.ToGDEDict(bullet_levelKey) );
			dict.Merge(true, 
				this.Unlockneed.ToGDEDict(UnlockneedKey) );
			dict.Merge(true, 
				this.isLock.ToGDEDict(isLockKey) );
			
			return dict;
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			
			if(dict == null)
			{
				this.LoadFromSavedData(dataKey);
			}
			else
			{
				// The values are read straight into the fields, bypassing the setters, and then
				// replaced by LoadFromSavedData's results.
				dict.TryGetInt(bullet_levelKey, out _bullet_level );

				dict.TryGetInt(UnlockneedKey, out _Unlockneed );

				dict.TryGetBool(isLockKey, out _isLock );

				LoadFromSavedData(dataKey);
			}
		}
		
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;

			this._bullet_level = GDEDataManager.GetInt(_key, bullet_levelKey, _bullet_level);
			
			this._Unlockneed = GDEDataManager.GetInt(_key, UnlockneedKey, _Unlockneed);
			
			this._isLock = GDEDataManager.GetBool(_key, isLockKey, _isLock);
			
		}
	}

}
