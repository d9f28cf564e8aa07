/*
 * Holds thirteen int values for one BestValue record in private fields. Each field is mirrored by
 * a property whose setter forwards a changed value to GDEDataManager.SetInt under the record's
 * _key and the field's key string. LoadFromDict fills the fields from a dictionary and then calls
 * LoadFromSavedData, which replaces each field with GDEDataManager.GetInt's result and passes the
 * current value as the third argument. SaveToDict goes the other way, building a dictionary tagged
 * with the schema name BestValue from the property values. All three paths share the key strings,
 * so renaming one changes the name a value is stored and read under.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameDataEditor
{
		/// <summary>
		/// Cached copy of one BestValue item. The properties write through to GDEDataManager when
		/// they change.
		/// </summary>
		public class GDEBestValueData : IGDEData
		{
		
			/// <summary>
			/// The constructor does not fill these, so they hold 0 until LoadFromDict or
			/// LoadFromSavedData runs.
			/// </summary>
			private int _BestDistance;
			private int _BestScore;
			private int _BestGoldRecord;
			private int _GamePlayCount;
			private int _TotalDistance;
			private int _TotalGoldGained;
			private int _EliminatedMonsters;
			private int _TotalGoldConsumption;
			private int _GetNumberPet;
			private int _TotalUseProp;
			private int _WeaponlevelFull;
			private int _SingleflightSprint;
			private int _singleflightDis;

			/// <summary>
			/// Each key string names its value both in GDEDataManager calls and in the dictionaries
			/// of SaveToDict and LoadFromDict; singleflightDisKey keeps its lower-case spelling in
			/// both places.
			/// </summary>
			private static string BestDistanceKey = "BestDistance";
			private static string BestScoreKey = "BestScore";
			private static string BestGoldRecordKey = "BestGoldRecord";
			private static string GamePlayCountKey = "GamePlayCount";
			private static string TotalDistanceKey = "TotalDistance";
			private static string TotalGoldGainedKey = "TotalGoldGained";
			private static string EliminatedMonstersKey = "EliminatedMonsters";
			private static string TotalGoldConsumptionKey = "TotalGoldConsumption";
			private static string GetNumberPetKey = "GetNumberPet";
			private static string TotalUsePropKey = "TotalUseProp";
			private static string WeaponlevelFullKey = "WeaponlevelFull";
			private static string SingleflightSprintKey = "SingleflightSprint";
			private static string singleflightDisKey = "singleflightDis";

		/// <summary>
		/// The key goes to the base constructor, then the item is registered with GDEDataManager
		/// under the schema name from SchemaName&lt;GDEBestValueData&gt;().
		/// </summary>
		public GDEBestValueData(string key) : base(key)
		{
			GDEDataManager.RegisterItem(this.SchemaName<GDEBestValueData>(), key);
		}

        public int BestDistance
        {
			get 
			{
				return _BestDistance;
			}
			set
			{
				// Equal values are dropped: setting BestDistance from 500 to 500 makes no SetInt
				// call, while 500 to 620 stores 620 in the field first and then passes it on.
				// Every other setter in this class follows the same rule.
				if(_BestDistance != value)
				{
					_BestDistance = value;
					GDEDataManager.SetInt( _key, BestDistanceKey, _BestDistance);
				}
			}
		}
        public int BestScore
        {
			get 
			{
				return _BestScore;
			}
			set
			{
				if(_BestScore != value)
				{
					_BestScore = value;
					GDEDataManager.SetInt( _key, BestScoreKey, _BestScore);
				}
			}
		}
        public int BestGoldRecord
        {
			get 
			{
				return _BestGoldRecord;
			}
			set
			{
				if(_BestGoldRecord != value)
				{
					_BestGoldRecord = value;
					GDEDataManager.SetInt( _key, BestGoldRecordKey, _BestGoldRecord);
				}
			}
		}
        public int GamePlayCount
        {
			get 
			{
				return _GamePlayCount;
			}
			set
			{
				if(_GamePlayCount != value)
				{
					_GamePlayCount = value;
					GDEDataManager.SetInt( _key, GamePlayCountKey, _GamePlayCount);
				}
			}
		}
        public int TotalDistance
        {
			get 
			{
				return _TotalDistance;
			}
			set
			{
				if(_TotalDistance != value)
				{
					_TotalDistance = value;
					GDEDataManager.SetInt( _key, TotalDistanceKey, _TotalDistance);
				}
			}
		}
        public int TotalGoldGained
        {
			get 
			{
				return _TotalGoldGained;
			}
			set
			{
				if(_TotalGoldGained != value)
				{
					_TotalGoldGained = value;
					GDEDataManager.SetInt( _key, TotalGoldGainedKey, _TotalGoldGained);
				}
			}
		}
        public int EliminatedMonsters
        {
			get 
			{
				return _EliminatedMonsters;
			}
			set
			{
				if(_EliminatedMonsters != value)
				{
					_EliminatedMonsters = value;
					GDEDataManager.SetInt( _key, EliminatedMonstersKey, _EliminatedMonsters);
				}
			}
		}
        public int TotalGoldConsumption
        {
			get 
			{
				return _TotalGoldConsumption;
			}
			set
			{
				if(_TotalGoldConsumption != value)
				{
					_TotalGoldConsumption = value;
					GDEDataManager.SetInt( _key, TotalGoldConsumptionKey, _TotalGoldConsumption);
				}
			}
		}
        public int GetNumberPet
        {
			get 
			{
				return _GetNumberPet;
			}
			set
			{
				if(_GetNumberPet != value)
				{
					_GetNumberPet = value;
					GDEDataManager.SetInt( _key, GetNumberPetKey, _GetNumberPet);
				}
			}
		}
        public int TotalUseProp
        {
			get 
			{
				return _TotalUseProp;
			}
			set
			{
				if(_TotalUseProp != value)
				{
					_TotalUseProp = value;
					GDEDataManager.SetInt( _key, TotalUsePropKey, _TotalUseProp);
				}
			}
		}
        public int WeaponlevelFull
        {
			get 
			{
				return _WeaponlevelFull;
			}
			set
			{
				if(_WeaponlevelFull != value)
				{
					_WeaponlevelFull = value;
					GDEDataManager.SetInt( _key, WeaponlevelFullKey, _WeaponlevelFull);
				}
			}
		}
        public int SingleflightSprint
        {
			get 
			{
				return _SingleflightSprint;
			}
			set
			{
				if(_SingleflightSprint != value)
				{
					_SingleflightSprint = value;
					GDEDataManager.SetInt( _key, SingleflightSprintKey, _SingleflightSprint);
				}
			}
		}
        public int singleflightDis
        {
			get 
			{
				return _singleflightDis;
			}
			set
			{
				if(_singleflightDis != value)
				{
					_singleflightDis = value;
					GDEDataManager.SetInt( _key, singleflightDisKey, _singleflightDis);
				}
			}
		}

		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			
			// The _gdeSchema entry goes in first and tags the dictionary with the schema name; the
			// thirteen value entries follow, each produced by ToGDEDict under its key string.
			dict.Add("_gdeSchema","BestValue");

			// Values come from the cached properties, not from GDEDataManager, so the dictionary
			// holds whatever this object last loaded or was set to.
			dict.Merge(true, 
				this.BestDistance.ToGDEDict(BestDistanceKey) );
			dict.Merge(true, 
				this.BestScore.ToGDEDict(BestScoreKey) );
			dict.Merge(true, 
				this.BestGoldRecord.ToGDEDict(BestGoldRecordKey) );
			dict.Merge(true, 
				this.GamePlayCount.ToGDEDict(GamePlayCountKey) );
			dict.Merge(true, 
				this.TotalDistance.ToGDEDict(TotalDistanceKey) );
			dict.Merge(true, 
				this.TotalGoldGained.ToGDEDict(TotalGoldGainedKey) );
			dict.Merge(true, 
				this.EliminatedMonsters.ToGDEDict(EliminatedMonstersKey) );
			dict.Merge(true, 
				this.TotalGoldConsumption.ToGDEDict(TotalGoldConsumptionKey) );
			dict.Merge(true, 
				this.GetNumberPet.ToGDEDict(GetNumberPetKey) );
			dict.Merge(true, 
				this.TotalUseProp.ToGDEDict(TotalUsePropKey) );
			dict.Merge(true, 
				this.WeaponlevelFull.ToGDEDict(WeaponlevelFullKey) );
			dict.Merge(true, 
				this.SingleflightSprint.ToGDEDict(SingleflightSprintKey) );
			dict.Merge(true, 
				this.singleflightDis.ToGDEDict(singleflightDisKey) );
			
			return dict;
		}

		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			// _key is set before either branch, so LoadFromSavedData and any later setter use the
			// new item key.
			this._key = dataKey;
			
			// A null dict skips the dictionary step, and GetInt then receives whatever the fields
			// held before, which is 0 for a new object.
			if(dict == null)
			{
				this.LoadFromSavedData(dataKey);
			}
			else
			{
				// Values go straight into the fields through out, bypassing the setters, so
				// loading triggers no SetInt call.
				dict.TryGetInt(BestDistanceKey, out _BestDistance );

				dict.TryGetInt(BestScoreKey, out _BestScore );

				dict.TryGetInt(BestGoldRecordKey, out _BestGoldRecord );

				dict.TryGetInt(GamePlayCountKey, out _GamePlayCount );

				dict.TryGetInt(TotalDistanceKey, out _TotalDistance );

				dict.TryGetInt(TotalGoldGainedKey, out _TotalGoldGained );

				dict.TryGetInt(EliminatedMonstersKey, out _EliminatedMonsters );

				dict.TryGetInt(TotalGoldConsumptionKey, out _TotalGoldConsumption );

				dict.TryGetInt(GetNumberPetKey, out _GetNumberPet );

				dict.TryGetInt(TotalUsePropKey, out _TotalUseProp );

				dict.TryGetInt(WeaponlevelFullKey, out _WeaponlevelFull );

				dict.TryGetInt(SingleflightSprintKey, out _SingleflightSprint );

				dict.TryGetInt(singleflightDisKey, out _singleflightDis );

				// Saved data is read after the dictionary, so each GetInt receives the
				// dictionary's value as its third argument, and GetInt's result is what the field
				// keeps.
				LoadFromSavedData(dataKey);
			}
		}
		
		public override void LoadFromSavedData(string dataKey)
		{
			// _key is set again here because this method is also called directly, not only from
			// LoadFromDict.
			this._key = dataKey;

			// Each field is overwritten with GetInt's result for (_key, key string), with the
			// field's previous value as the third argument; fields are assigned directly, so no
			// setter runs.
			this._BestDistance = GDEDataManager.GetInt(_key, BestDistanceKey, _BestDistance);
			
			this._BestScore = GDEDataManager.GetInt(_key, BestScoreKey, _BestScore);
			
			this._BestGoldRecord = GDEDataManager.GetInt(_key, BestGoldRecordKey, _BestGoldRecord);
			
			this._GamePlayCount = GDEDataManager.GetInt(_key, GamePlayCountKey, _GamePlayCount);
			
			this._TotalDistance = GDEDataManager.GetInt(_key, TotalDistanceKey, _TotalDistance);
			
			this._TotalGoldGained = GDEDataManager.GetInt(_key, TotalGoldGainedKey, _TotalGoldGained);
			
			this._EliminatedMonsters = GDEDataManager.GetInt(_key, EliminatedMonstersKey, _EliminatedMonsters);
			
			this._TotalGoldConsumption = GDEDataManager.GetInt(_key, TotalGoldConsumptionKey, _TotalGoldConsumption);
			
			this._GetNumberPet = GDEDataManager.GetInt(_key, GetNumberPetKey, _GetNumberPet);
			
			this._TotalUseProp = GDEDataManager.GetInt(_key, TotalUsePropKey, _TotalUseProp);
			
			this._WeaponlevelFull = GDEDataManager.GetInt(_key, WeaponlevelFullKey, _WeaponlevelFull);
			
			this._SingleflightSprint = GDEDataManager.GetInt(_key, SingleflightSprintKey, _SingleflightSprint);
			
			this._singleflightDis = GDEDataManager.GetInt(_key, singleflightDisKey, _singleflightDis);
			
		}
	}

}
