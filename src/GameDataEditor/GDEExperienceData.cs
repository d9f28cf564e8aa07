/*
 * Caches one Experience record, three ints and two bools, with each property forwarding a changed
 * value to GDEDataManager under _key and its key string. LoadFromDict reads a dictionary into the
 * fields, then calls LoadFromSavedData, which replaces each field with GetInt or GetBool's result,
 * the current value passed as third argument. SaveToDict builds a dictionary tagged Experience
 * from the property values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
		/// <summary>
		/// Cached copy of one Experience item. The properties write through to GDEDataManager when
		/// they change.
		/// </summary>
		public class GDEExperienceData : IGDEData
		{
		
			/// <summary>
			/// The constructor only registers the item, so these hold 0 and false until a load
			/// runs.
			/// </summary>
			private int _group;
			private int _count;
			private int _coin;
			private bool _isOpen;
			private bool _isAward;

			private static string groupKey = "group";
			private static string countKey = "count";
			private static string coinKey = "coin";
			private static string isOpenKey = "isOpen";
			private static string isAwardKey = "isAward";

		public GDEExperienceData(string key) : base(key)
		{
			GDEDataManager.RegisterItem(this.SchemaName<GDEExperienceData>(), key);
		}

        public int group
        {
			get 
			{
				return _group;
			}
			set
			{
				if(_group != value)
				{
					_group = value;
					GDEDataManager.SetInt( _key, groupKey, _group);
				}
			}
		}
        public int count
        {
			get 
			{
				return _count;
			}
			set
			{
				if(_count != value)
				{
					_count = value;
					GDEDataManager.SetInt( _key, countKey, _count);
				}
			}
		}
        public int coin
        {
			get 
			{
				return _coin;
			}
			set
			{
				if(_coin != value)
				{
					_coin = value;
					GDEDataManager.SetInt( _key, coinKey, _coin);
				}
			}
		}
        public bool isOpen
        {
			get 
			{
				return _isOpen;
			}
			set
			{
				if(_isOpen != value)
				{
					_isOpen = value;
					GDEDataManager.SetBool( _key, isOpenKey, _isOpen);
				}
			}
		}
        public bool isAward
        {
			get 
			{
				return _isAward;
			}
			set
			{
				// As with every setter in this class, only a change reaches GDEDataManager:
				// isAward going from false to true calls SetBool with true, while true to true
				// calls nothing.
				if(_isAward != value)
				{
					_isAward = value;
					GDEDataManager.SetBool( _key, isAwardKey, _isAward);
				}
			}
		}

		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			
			dict.Add("_gdeSchema","Experience");

			dict.Merge(true, 
				this.group.ToGDEDict(groupKey) );
			dict.Merge(true, 
				this.count.ToGDEDict(countKey) );
			dict.Merge(true, 
				this.coin.ToGDEDict(coinKey) );
			dict.Merge(true, 
				this.isOpen.ToGDEDict(isOpenKey) );
			dict.Merge(true, 
				this.isAward.ToGDEDict(isAwardKey) );
			
			return dict;
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			this._key = dataKey;
			
			// With a null dict only saved data is read, and the fields' previous values are what
			// GetInt and GetBool receive.
			if(dict == null)
			{
				this.LoadFromSavedData(dataKey);
			}
			else
			{
				dict.TryGetInt(groupKey, out _group );

				dict.TryGetInt(countKey, out _count );

				dict.TryGetInt(coinKey, out _coin );

				dict.TryGetBool(isOpenKey, out _isOpen );

				dict.TryGetBool(isAwardKey, out _isAward );

				// Saved data is read last, so its results override what the dictionary just put in
				// the fields.
				LoadFromSavedData(dataKey);
			}
		}
		
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;

			this._group = GDEDataManager.GetInt(_key, groupKey, _group);
			
			this._count = GDEDataManager.GetInt(_key, countKey, _count);
			
			this._coin = GDEDataManager.GetInt(_key, coinKey, _coin);
			
			// The bools go through GetBool and the ints through GetInt; the field values are
			// assigned directly, so no setter forwards them again.
			this._isOpen = GDEDataManager.GetBool(_key, isOpenKey, _isOpen);
			
			this._isAward = GDEDataManager.GetBool(_key, isAwardKey, _isAward);
			
		}
	}

}
