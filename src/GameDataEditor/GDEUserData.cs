/*
 * Keeps one player's User record: sound and music flags, selected character, coin count, pet
 * choices, item counts and two pet lists. These live in private fields and are written through
 * GDEDataManager under this item's key. Scalar setters persist only when the value changes, while
 * the two public lists persist only when Set_leftpetlist or Set_rightpetlist is called.
 * LoadFromDict and LoadFromSavedData fill the fields, SaveToDict turns them back into a
 * schema-tagged dictionary, and the Reset methods restore stored defaults and read them back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;

namespace GameDataEditor
{
		/// <summary>
		/// Instances are identified by _key, which comes from the base constructor and is set again
		/// on every load.
		/// </summary>
		public class GDEUserData : IGDEData
		{
		
			/// <summary>
			/// The private fields mirror stored values. The Reset and Load methods write them
			/// directly, bypassing the setters, so those paths never call a Set method.
			/// </summary>
			private bool _sound;
			private bool _music;
			private int _current_character;
			private int _coin_num;
			private int _left_pet;
			private int _right_pet;
			private int _item_rocket;
			private int _item_sprint1500;
			private int _item_sprint3000;
			private int _item_clock;
			private int _item_bat;
			private int _item_partner;
			private int _item_petfood;
			/// <summary>
			/// These lists are public and mutable. Adding to or removing from them changes only
			/// memory until the matching Set_ method is called.
			/// </summary>
			public List<int> leftpetlist;
			public List<int> rightpetlist;

			/// <summary>
			/// The per-field keys are used in every path: the Set calls, the Get calls, the
			/// dictionary tags and the resets. Renaming one splits saved data from the key the code
			/// reads.
			/// </summary>
			private static string soundKey = "sound";
			private static string musicKey = "music";
			private static string current_characterKey = "current_character";
			private static string coin_numKey = "coin_num";
			private static string left_petKey = "left_pet";
			private static string right_petKey = "right_pet";
			private static string item_rocketKey = "item_rocket";
			private static string item_sprint1500Key = "item_sprint1500";
			private static string item_sprint3000Key = "item_sprint3000";
			private static string item_clockKey = "item_clock";
			private static string item_batKey = "item_bat";
			private static string item_partnerKey = "item_partner";
			private static string item_petfoodKey = "item_petfood";
			private static string leftpetlistKey = "leftpetlist";
			private static string rightpetlistKey = "rightpetlist";

		/// <summary>
		/// Registration happens on every construction, including the throwaway instances that
		/// ShallowClone creates under new GUIDs.
		/// </summary>
		public GDEUserData(string key) : base(key)
		{
			// The item is registered under its schema name together with the key.
			GDEDataManager.RegisterItem(this.SchemaName<GDEUserData>(), key);
		}

        public bool sound
        {
			get 
			{
				return _sound;
			}
			set
			{
				// Equal values return early, so assigning the current value never triggers a
				// write. The same guard appears in every scalar setter below.
				if(_sound != value)
				{
					_sound = value;
					// The new value goes straight to GDEDataManager under this item's key. The
					// field and the store stay in step only through this setter.
					GDEDataManager.SetBool( _key, soundKey, _sound);
				}
			}
		}
        public bool music
        {
			get 
			{
				return _music;
			}
			set
			{
				if(_music != value)
				{
					_music = value;
					GDEDataManager.SetBool( _key, musicKey, _music);
				}
			}
		}
        public int current_character
        {
			get 
			{
				return _current_character;
			}
			set
			{
				if(_current_character != value)
				{
					_current_character = value;
					GDEDataManager.SetInt( _key, current_characterKey, _current_character);
				}
			}
		}
        public int coin_num
        {
			get 
			{
				return _coin_num;
			}
			set
			{
				if(_coin_num != value)
				{
					_coin_num = value;
					GDEDataManager.SetInt( _key, coin_numKey, _coin_num);
				}
			}
		}
        public int left_pet
        {
			get 
			{
				return _left_pet;
			}
			set
			{
				if(_left_pet != value)
				{
					_left_pet = value;
					GDEDataManager.SetInt( _key, left_petKey, _left_pet);
				}
			}
		}
        public int right_pet
        {
			get 
			{
				return _right_pet;
			}
			set
			{
				if(_right_pet != value)
				{
					_right_pet = value;
					GDEDataManager.SetInt( _key, right_petKey, _right_pet);
				}
			}
		}
        public int item_rocket
        {
			get 
			{
				return _item_rocket;
			}
			set
			{
				if(_item_rocket != value)
				{
					_item_rocket = value;
					GDEDataManager.SetInt( _key, item_rocketKey, _item_rocket);
				}
			}
		}
        public int item_sprint1500
        {
			get 
			{
				return _item_sprint1500;
			}
			set
			{
				if(_item_sprint1500 != value)
				{
					_item_sprint1500 = value;
					GDEDataManager.SetInt( _key, item_sprint1500Key, _item_sprint1500);
				}
			}
		}
        public int item_sprint3000
        {
			get 
			{
				return _item_sprint3000;
			}
			set
			{
				if(_item_sprint3000 != value)
				{
					_item_sprint3000 = value;
					GDEDataManager.SetInt( _key, item_sprint3000Key, _item_sprint3000);
				}
			}
		}
        public int item_clock
        {
			get 
			{
				return _item_clock;
			}
			set
			{
				if(_item_clock != value)
				{
					_item_clock = value;
					GDEDataManager.SetInt( _key, item_clockKey, _item_clock);
				}
			}
		}
        public int item_bat
        {
			get 
			{
				return _item_bat;
			}
			set
			{
				if(_item_bat != value)
				{
					_item_bat = value;
					GDEDataManager.SetInt( _key, item_batKey, _item_bat);
				}
			}
		}
        public int item_partner
        {
			get 
			{
				return _item_partner;
			}
			set
			{
				if(_item_partner != value)
				{
					_item_partner = value;
					GDEDataManager.SetInt( _key, item_partnerKey, _item_partner);
				}
			}
		}
        public int item_petfood
        {
			get 
			{
				return _item_petfood;
			}
			set
			{
				if(_item_petfood != value)
				{
					_item_petfood = value;
					GDEDataManager.SetInt( _key, item_petfoodKey, _item_petfood);
				}
			}
		}

		/// <summary>
		/// Pushes the current leftpetlist contents to the store; call it after any change to the
		/// list.
		/// </summary>
		public void Set_leftpetlist()
		{
			GDEDataManager.SetIntList(_key , leftpetlistKey, leftpetlist);
		}

		public void Set_rightpetlist()
		{
			GDEDataManager.SetIntList(_key , rightpetlistKey, rightpetlist);
		}
		/// <summary>
		/// Builds a dictionary from the current field values, not from the store. Each value is
		/// added under its own field key.
		/// </summary>
		public override Dictionary<string, object> SaveToDict()
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			
			// The "_gdeSchema" entry tags the dictionary as the User schema.
			dict.Add("_gdeSchema","User");

			dict.Merge(true, 
				this.sound.ToGDEDict(soundKey) );
			dict.Merge(true, 
				this.music.ToGDEDict(musicKey) );
			dict.Merge(true, 
				this.current_character.ToGDEDict(current_characterKey) );
			dict.Merge(true, 
				this.coin_num.ToGDEDict(coin_numKey) );
			dict.Merge(true, 
				this.left_pet.ToGDEDict(left_petKey) );
			dict.Merge(true, 
				this.right_pet.ToGDEDict(right_petKey) );
			dict.Merge(true, 
				this.item_rocket.ToGDEDict(item_rocketKey) );
			dict.Merge(true, 
				this.item_sprint1500.ToGDEDict(item_sprint1500Key) );
			dict.Merge(true, 
				this.item_sprint3000.ToGDEDict(item_sprint3000Key) );
			dict.Merge(true, 
				this.item_clock.ToGDEDict(item_clockKey) );
			dict.Merge(true, 
				this.item_bat.ToGDEDict(item_batKey) );
			dict.Merge(true, 
				this.item_partner.ToGDEDict(item_partnerKey) );
			dict.Merge(true, 
				this.item_petfood.ToGDEDict(item_petfoodKey) );
				// A null list is passed on as it stands; what ToGDEDict does with null is decided
				// there.
				dict.Merge(true,
				 this.leftpetlist.ToGDEDict(leftpetlistKey));
				dict.Merge(true,
				 this.rightpetlist.ToGDEDict(rightpetlistKey));
			
			return dict;
		}
		
		// By default, this does nothing, override it to do special loading work, like parsing custom strings for example
		public override void UpdateCustomItems (bool rebuildKeyList)		
		{
			// No Updatable values, so nothing to update!
		
		}


		
		/// <summary>
		/// Sets the key first, because LoadFromSavedData and every later Set call use _key.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
 
			this._key = dataKey;
			
			// With no dictionary, only the saved values are read.
			if(dict == null)
			{
				this.LoadFromSavedData(dataKey);
			}
			else
			{
				// When a key is missing, TryGet still assigns its out field, so that field is
				// overwritten and does not keep its earlier value.
				dict.TryGetBool(soundKey, out _sound );

				dict.TryGetBool(musicKey, out _music );

				dict.TryGetInt(current_characterKey, out _current_character );

				dict.TryGetInt(coin_numKey, out _coin_num );

				dict.TryGetInt(left_petKey, out _left_pet );

				dict.TryGetInt(right_petKey, out _right_pet );

				dict.TryGetInt(item_rocketKey, out _item_rocket );

				dict.TryGetInt(item_sprint1500Key, out _item_sprint1500 );

				dict.TryGetInt(item_sprint3000Key, out _item_sprint3000 );

				dict.TryGetInt(item_clockKey, out _item_clock );

				dict.TryGetInt(item_batKey, out _item_bat );

				dict.TryGetInt(item_partnerKey, out _item_partner );

				dict.TryGetInt(item_petfoodKey, out _item_petfood );

			// These two calls replace the public list references outright, so earlier references
			// held elsewhere no longer track this object.
			dict.TryGetIntList(leftpetlistKey, out  leftpetlist );
			dict.TryGetIntList(rightpetlistKey, out  rightpetlist );
				// Saved data is read after the dictionary, and the fields the dictionary just
				// filled are passed into each Get call. The dictionary must therefore be applied
				// before this call and not after.
				LoadFromSavedData(dataKey);
			}
		}
		
		/// <summary>
		/// Each read passes the field's current value alongside the key. Whatever is already in the
		/// fields goes into the lookup, whether it came from a dictionary or from defaults.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			this._key = dataKey;

			// Primitives
 
			this._sound = GDEDataManager.GetBool(_key, soundKey, _sound);
			
			this._music = GDEDataManager.GetBool(_key, musicKey, _music);
			
			this._current_character = GDEDataManager.GetInt(_key, current_characterKey, _current_character);
			
			this._coin_num = GDEDataManager.GetInt(_key, coin_numKey, _coin_num);
			
			this._left_pet = GDEDataManager.GetInt(_key, left_petKey, _left_pet);
			
			this._right_pet = GDEDataManager.GetInt(_key, right_petKey, _right_pet);
			
			this._item_rocket = GDEDataManager.GetInt(_key, item_rocketKey, _item_rocket);
			
			this._item_sprint1500 = GDEDataManager.GetInt(_key, item_sprint1500Key, _item_sprint1500);
			
			this._item_sprint3000 = GDEDataManager.GetInt(_key, item_sprint3000Key, _item_sprint3000);
			
			this._item_clock = GDEDataManager.GetInt(_key, item_clockKey, _item_clock);
			
			this._item_bat = GDEDataManager.GetInt(_key, item_batKey, _item_bat);
			
			this._item_partner = GDEDataManager.GetInt(_key, item_partnerKey, _item_partner);
			
			this._item_petfood = GDEDataManager.GetInt(_key, item_petfoodKey, _item_petfood);

			// The list reads likewise pass the current list reference, which may be null if
			// nothing set it before.
			this.leftpetlist = GDEDataManager.GetIntList(_key , leftpetlistKey, leftpetlist);
			this.rightpetlist = GDEDataManager.GetIntList(_key , rightpetlistKey, rightpetlist);
		}
		
		/// <summary>
		/// The clone gets a fresh GUID key, so it is a separate registered item rather than a
		/// second view of this one.
		/// </summary>
		public GDEUserData ShallowClone()
		{
			string id = System.Guid.NewGuid().ToString();
			GDEUserData tempData = new GDEUserData(id);

			// Copying goes through the setters, so a value equal to the clone's starting default
			// is not written. For example, coin_num 0 matches the new field's 0, so no SetInt
			// happens, while coin_num 250 is written.
			tempData.sound = this.sound;
			tempData.music = this.music;
			tempData.current_character = this.current_character;
			tempData.coin_num = this.coin_num;
			tempData.left_pet = this.left_pet;
			tempData.right_pet = this.right_pet;
			tempData.item_rocket = this.item_rocket;
			tempData.item_sprint1500 = this.item_sprint1500;
			tempData.item_sprint3000 = this.item_sprint3000;
			tempData.item_clock = this.item_clock;
			tempData.item_bat = this.item_bat;
			tempData.item_partner = this.item_partner;
			tempData.item_petfood = this.item_petfood;

			// The lists are copied into new List instances so the two objects do not share them,
			// and each copy is stored explicitly. A null list here makes the List constructor
			// throw.
			tempData.leftpetlist = new List<int>(this.leftpetlist);
			tempData.Set_leftpetlist();
			tempData.rightpetlist = new List<int>(this.rightpetlist);
			tempData.Set_rightpetlist();
			return tempData;
		}

		/// <summary>
		/// The copy is simply ShallowClone's result. That clone already copies both lists, and the
		/// other fields are value types.
		/// </summary>
		public GDEUserData DeepClone()
		{
			GDEUserData tempData = this.ShallowClone();

			return tempData;
		}

		public void Reset_sound()
		{
			// The stored value is reset first, then the item's dictionary is fetched and only this
			// field is read back. The other fields and the in-memory state are left untouched.
			GDEDataManager.ResetToDefault(_key, soundKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// The value is read directly into the backing field. The setter's change check and
			// write are skipped, so no extra Set call follows the reset.
			dict.TryGetBool(soundKey, out _sound );
		}

		public void Reset_music()
		{
			GDEDataManager.ResetToDefault(_key, musicKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(musicKey, out _music );
		}

		public void Reset_current_character()
		{
			GDEDataManager.ResetToDefault(_key, current_characterKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(current_characterKey, out _current_character );
		}

		public void Reset_coin_num()
		{
			GDEDataManager.ResetToDefault(_key, coin_numKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(coin_numKey, out _coin_num );
		}

		public void Reset_left_pet()
		{
			GDEDataManager.ResetToDefault(_key, left_petKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(left_petKey, out _left_pet );
		}

		public void Reset_right_pet()
		{
			GDEDataManager.ResetToDefault(_key, right_petKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(right_petKey, out _right_pet );
		}

		public void Reset_item_rocket()
		{
			GDEDataManager.ResetToDefault(_key, item_rocketKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(item_rocketKey, out _item_rocket );
		}

		public void Reset_item_sprint1500()
		{
			GDEDataManager.ResetToDefault(_key, item_sprint1500Key);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(item_sprint1500Key, out _item_sprint1500 );
		}

		public void Reset_item_sprint3000()
		{
			GDEDataManager.ResetToDefault(_key, item_sprint3000Key);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(item_sprint3000Key, out _item_sprint3000 );
		}

		public void Reset_item_clock()
		{
			GDEDataManager.ResetToDefault(_key, item_clockKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(item_clockKey, out _item_clock );
		}

		public void Reset_item_bat()
		{
			GDEDataManager.ResetToDefault(_key, item_batKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(item_batKey, out _item_bat );
		}

		public void Reset_item_partner()
		{
			GDEDataManager.ResetToDefault(_key, item_partnerKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(item_partnerKey, out _item_partner );
		}

		public void Reset_item_petfood()
		{
			GDEDataManager.ResetToDefault(_key, item_petfoodKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(item_petfoodKey, out _item_petfood );
		}

		public void Reset_leftpetlist()
		{
			GDEDataManager.ResetToDefault(_key, leftpetlistKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// The list is replaced by a new reference read from the dictionary. Any previous
			// reference stops reflecting this object.
			dict.TryGetIntList(leftpetlistKey, out leftpetlist );
		}

		public void Reset_rightpetlist()
		{
			GDEDataManager.ResetToDefault(_key, rightpetlistKey);
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetIntList(rightpetlistKey, out rightpetlist );
		}

		/// <summary>
		/// Resets all fifteen stored keys: the thirteen scalars and both lists, with order not
		/// mattering among them. After that, it reloads every field at once.
		/// </summary>
		public void ResetAll()
		{
			GDEDataManager.ResetToDefault(_key, current_characterKey);
			GDEDataManager.ResetToDefault(_key, coin_numKey);
			GDEDataManager.ResetToDefault(_key, left_petKey);
			GDEDataManager.ResetToDefault(_key, right_petKey);
			GDEDataManager.ResetToDefault(_key, leftpetlistKey);
			GDEDataManager.ResetToDefault(_key, rightpetlistKey);
			GDEDataManager.ResetToDefault(_key, item_rocketKey);
			GDEDataManager.ResetToDefault(_key, item_sprint1500Key);
			GDEDataManager.ResetToDefault(_key, item_sprint3000Key);
			GDEDataManager.ResetToDefault(_key, item_clockKey);
			GDEDataManager.ResetToDefault(_key, item_batKey);
			GDEDataManager.ResetToDefault(_key, item_partnerKey);
			GDEDataManager.ResetToDefault(_key, item_petfoodKey);
			GDEDataManager.ResetToDefault(_key, soundKey);
			GDEDataManager.ResetToDefault(_key, musicKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// LoadFromDict reads the dictionary and then the saved data. If the fetched dictionary
			// is null, it falls back to the saved data alone.
			LoadFromDict(_key, dict);
		}


	}

}
