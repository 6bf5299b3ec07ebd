/*
 * Describes each selectable costume character as a static instance whose constructor registers it
 * in a shared list, which the static lookups scan by enum, ID or name. Unlock state lives either
 * in PlayerPrefs or in PlayerData's secure int store, chosen by the instance's save type.
 * Selection writes the ID to PlayerData.SkinSelected and then saves. For the costume menu, an
 * instance builds one model on first request, parents it under MenuCostume's character parent, and
 * keeps it until DestroyGameObject releases it. Enum lookups throw when nothing matches, while ID
 * and name lookups return null.
 */
using UnityEngine;
using System.Collections.Generic;
using static GranRunCharacters;

public class AGCharacterData
{

	/// <summary>
	/// Has no initializer, so it stays null until the first constructor call creates it. After that
	/// it holds every constructed instance in construction order, and each static lookup returns
	/// the first match.
	/// </summary>
	public static List<AGCharacterData> StaticList;
	
	/// <summary>
	/// Chooses where unlock state is stored. It defaults to Unsecure (0) when not set. A value
	/// matching neither handled case makes IsUnlocked false and makes Unlock do nothing.
	/// </summary>
	SaveType m_SaveType;
	public bool IsFree = false;
	public bool IsSpecial = false;
	public bool IsPermaLocked = false;
	public bool IsMobileExclusive = false;
	public bool IsMonthlyCollectable = false;
	public bool UseWingRotationOverride = false;
	public int Price;
	public int ID;
	public string Name;
	public string PrefabName;
	public string Description;
	public string UnlockKey;
	public string ResourcePath; // Resources path for loading character model
	public string ResourcePathIdle; // Resources path for loading idle character model
	public bool HasGender;
	public bool IsMale;
	public System.DateTime CollectableCutoffDate;

	/// <summary>
	/// The static instances below register here as their initializers run in declaration order, so
	/// StaticList starts Raver, Cone, Astro, Rapper, Mafia, Hero.
	/// </summary>
	public AGCharacterData()
	{
		if(StaticList == null)
		{
			StaticList = new List<AGCharacterData>();
		}
		if(!StaticList.Contains(this))
		{
			StaticList.Add(this);
		}
	}
	
	/// <summary>
	/// True when the saved selected skin ID equals this ID; it does not check IsUnlocked.
	/// </summary>
	public bool IsEquipped
	{
		get {return PlayerData.SkinSelected == ID;}
	}

#region Character Flag Setup

	public bool UsingV2AnimationNames = false;

#endregion

#region Character Enum Mapping

	public CharacterNames CharacterEnum;
	
	/// <summary>
	/// IDs 0 to 5 follow declaration order. Raver alone sets IsFree, so IsUnlocked returns true for
	/// it without reading storage. All six use BasicScramble, so the others read PlayerData's
	/// secure store under their UnlockKey. Hero sets no LinkedIAPData and leaves IsMobileExclusive
	/// false.
	/// </summary>
	public static AGCharacterData Raver = new AGCharacterData(){IsSpecial = false, IsFree = true, IsMobileExclusive = true, IsMonthlyCollectable = false, UsingV2AnimationNames = true, Price = 75000, ID = 0, Name = "Raver", PrefabName = "Raver", Description = "Techno, Techno, Techno!", UnlockKey = "SkinRaverUnlocked", ResourcePath = "Characters/Angry Gran/prefab_player_raver", ResourcePathIdle = "Costumes/Raver", CharacterEnum = CharacterNames.Raver, LinkedIAPData = AVInAppUnity.RaverCharacterPurchase, m_SaveType = SaveType.BasicScramble, 
		WingsPositionOffset = new Vector3(0.0269f, 0.0654f, 0.008f), HasGender = true, IsMale=true};
	public static AGCharacterData Cone = new AGCharacterData(){IsSpecial = false, IsMobileExclusive = true, IsMonthlyCollectable = false, UsingV2AnimationNames = true, Price = 10000, ID = 1, Name = "Cone", PrefabName = "Cone", Description = "Safety First!", UnlockKey = "SkinConeUnlocked", ResourcePath = "Characters/Angry Gran/prefab_player_cone", ResourcePathIdle = "Costumes/Cone", CharacterEnum = CharacterNames.Cone, LinkedIAPData = AVInAppUnity.ConeCharacterPurchase, m_SaveType = SaveType.BasicScramble, 
		WingsPositionOffset = new Vector3(0.0269f, 0.0654f, 0.008f), HasGender = true, IsMale=true};
	public static AGCharacterData Astro = new AGCharacterData(){IsSpecial = false, IsMobileExclusive = true, IsMonthlyCollectable = false, UsingV2AnimationNames = true, Price = 20000, ID = 2, Name = "Astro", PrefabName = "Astro", Description = "Zombies... in... Spaaaace!", UnlockKey = "SkinAstroUnlocked", ResourcePath = "Characters/Angry Gran/prefab_player_astro", ResourcePathIdle = "Costumes/Astro", CharacterEnum = CharacterNames.Astro, LinkedIAPData = AVInAppUnity.AstroCharacterPurchase, m_SaveType = SaveType.BasicScramble, 
		WingsPositionOffset = new Vector3(0.0269f, 0.0654f, 0.008f), HasGender = true, IsMale=true};
	public static AGCharacterData Rapper = new AGCharacterData(){IsSpecial = false, IsMobileExclusive = true, IsMonthlyCollectable = false, UsingV2AnimationNames = true, Price = 50000, ID = 3, Name = "Rapper", PrefabName = "Rapper", Description = "Rapper's Delight!", UnlockKey = "SkinRapperUnlocked", ResourcePath = "Characters/Angry Gran/prefab_player_rapper", ResourcePathIdle = "Costumes/Rapper", CharacterEnum = CharacterNames.Rapper, LinkedIAPData = AVInAppUnity.RapperCharacterPurchase, m_SaveType = SaveType.BasicScramble, 
		WingsPositionOffset = new Vector3(0.0269f, 0.0654f, 0.008f), HasGender = true, IsMale=true};
	public static AGCharacterData Mafia = new AGCharacterData(){IsSpecial = false, IsMobileExclusive = true, IsMonthlyCollectable = false, UsingV2AnimationNames = true, Price = 100000, ID = 4, Name = "Mafia", PrefabName = "Mafia", Description = "He's got an offer you can't refuse!", UnlockKey = "SkinMafiaUnlocked", ResourcePath = "Characters/Angry Gran/prefab_player_mafia", ResourcePathIdle = "Costumes/Mafia", CharacterEnum = CharacterNames.Mafia, LinkedIAPData = AVInAppUnity.MafiaCharacterPurchase, m_SaveType = SaveType.BasicScramble, 
		WingsPositionOffset = new Vector3(0.0269f, 0.0654f, 0.008f), HasGender = true, IsMale=true};
	public static AGCharacterData Hero = new AGCharacterData(){IsSpecial = false, IsMonthlyCollectable = false, UsingV2AnimationNames = true, Price = 250000, ID = 5, Name = "Hero", PrefabName = "Hero", Description = "They say that a hero will save us!", UnlockKey = "SkinHeroUnlocked", 	ResourcePath = "Characters/Angry Gran/prefab_player_hero", ResourcePathIdle = "Costumes/Hero", CharacterEnum = CharacterNames.Hero, m_SaveType = SaveType.BasicScramble, 
		WingsPositionOffset = new Vector3(0.0269f, 0.0654f, 0.008f), HasGender = true, IsMale=true};
#endregion
	

#region Shield Positioning
	public Vector3 ShieldPositionOffset;
#endregion

#region Wings Positioning
	public Vector3 WingsPositionOffset;
	public Vector3 WingsRotation;
	public Vector3 BasePositionOffset;
#endregion

#region Unlocking

	/// <summary>
	/// IsFree wins over storage. Otherwise the stored value must be exactly 1, so a key that was
	/// never written reads as 0 and counts as locked.
	/// </summary>
	public bool IsUnlocked
	{
		get{ 
			if(IsFree) return true;
			else if(m_SaveType == SaveType.Unsecure)
			{
				return PlayerPrefs.GetInt(UnlockKey) == 1;
			}
			else if(m_SaveType == SaveType.BasicScramble)
			{
				return PlayerData.GetIntSecure(UnlockKey) == 1;
			}
			
			return false;
		}
	}

	/// <summary>
	/// Unlock must run first because SetAsSelected does nothing for a locked character.
	/// </summary>
	public void UnlockAndSelect()
	{
		Unlock();
		SetAsSelected();
	}

	/// <summary>
	/// Writes 1, the only value IsUnlocked accepts, to the store matching m_SaveType.
	/// </summary>
	public void Unlock()
	{
		if(m_SaveType == SaveType.Unsecure)
		{
			PlayerPrefs.SetInt(UnlockKey, 1);
		}
		else if(m_SaveType == SaveType.BasicScramble)
		{
			PlayerData.SetIntSecure(UnlockKey, 1);
		}
	}

	/// <summary>
	/// Stores the selection and saves all player data only when unlocked; on a locked character the
	/// current skin stays in place.
	/// </summary>
	public void SetAsSelected()
	{
		if(IsUnlocked)
		{
			PlayerData.SkinSelected = ID;
			PlayerData.SaveAll();
		}
	}
#endregion

#region Instance Method
	public GameObject GameObjectData;
	public UISprite UnlockedSprite;
	public AVInAppID LinkedIAPData;
	
	/// <summary>
	/// Builds the menu model on the first call and returns the cached object afterwards. With no
	/// idle path it asks MenuCostume to create the model from PrefabName; otherwise it instantiates
	/// the Resources asset at ResourcePathIdle. The new object is parented under CharacterParent
	/// and activated, and the UISprite on its direct child charBoughtSprite is cached. Later calls
	/// neither re-show nor re-parent it.
	/// </summary>
	public GameObject GetGameObject()
	{
		if(GameObjectData == null)
		{
            if(string.IsNullOrEmpty(ResourcePathIdle))
            {
                GameObjectData = MenuCostume.CreateCharacterObject(PrefabName);
            }
            else
			{
                GameObjectData = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePathIdle));
			}
			GameObjectData.transform.parent = MenuCostume.GetInstance().CharacterParent;
			ShowGameObject();
			UnlockedSprite = GameObjectData.transform.FindChild("charBoughtSprite").GetComponent<UISprite>();
		}
		
		return GameObjectData;
	}
	
	/// <summary>
	/// Clears the cache after handing the object to MenuCostume, so the next GetGameObject builds a
	/// fresh one.
	/// </summary>
	public void DestroyGameObject()
	{
		if(GameObjectData != null)
		{
			MenuCostume.DestroyCharacterObject(GameObjectData);
			GameObjectData = null;
		}
	}
	
	/// <summary>
	/// Show and hide do nothing until GetGameObject has built the model.
	/// </summary>
	public void ShowGameObject()
	{
		if(GameObjectData != null)
		{
			GameObjectData.SetActive(true);
		}
	}
	
	public void HideGameObject()
	{
		if(GameObjectData != null)
		{
			GameObjectData.SetActive(false);
		}
	}
#endregion

#region Static Method

	/// <summary>
	/// Unlike the other lookups, this one throws when no instance has the given enum value.
	/// </summary>
	public static AGCharacterData GetDataForType(CharacterNames type)
	{
		foreach(AGCharacterData data in StaticList)
		{
			if(data.CharacterEnum == type ) return data;
		}
		
		throw new System.Exception ("AGCharacterData.GetDataForType Exception: " + type);
	}

	/// <summary>
	/// Returns the first instance with this ID, or null when none matches.
	/// </summary>
	public static AGCharacterData GetDataForID(int ID)
	{
		foreach(AGCharacterData data in StaticList)
		{
			if(data.ID == ID) return data;
		}

        return null;

	}

    public static AGCharacterData GetDataForName(string name)
    {
        foreach(AGCharacterData data in StaticList)
        {
            if(data.Name == name) return data;
        }

        return null;
    }
	
	/// <summary>
	/// Returns -1 when the enum has no instance, which no listed price uses.
	/// </summary>
	public static int GetPriceForType(CharacterNames type)
	{
		foreach(AGCharacterData data in StaticList)
		{
			if(data.CharacterEnum == type ) return data.Price;
		}
		
		return -1;
	}
	
	/// <summary>
	/// An enum with no instance reports false, the same as a non-special costume.
	/// </summary>
	public static bool GetIsSpecialCostume(CharacterNames type)
	{
		foreach(AGCharacterData data in StaticList)
		{
			if(data.CharacterEnum == type ) return data.IsSpecial;
		}
		
		return false;
	}

	/// <summary>
	/// Builds a new array in a fixed display order on each call, regardless of StaticList order or
	/// unlock state.
	/// </summary>
	public static AGCharacterData[] GetOrderedCharacters()
	{		
		List<AGCharacterData> currentCharacters = new List<AGCharacterData>();
		currentCharacters.Add(AGCharacterData.Raver);
		currentCharacters.Add(AGCharacterData.Cone);
		currentCharacters.Add(AGCharacterData.Astro);
		currentCharacters.Add(AGCharacterData.Rapper);
		currentCharacters.Add(AGCharacterData.Mafia);
		currentCharacters.Add(AGCharacterData.Hero);
		
		return currentCharacters.ToArray();
	}

	static void AddIfUnlocked(List<AGCharacterData> currentCharacters, AGCharacterData chrData)
	{
		if(chrData.IsUnlocked) currentCharacters.Add(chrData);
	}
#endregion
	
	/// <summary>
	/// Unsecure has the value 0, so it is the default for m_SaveType.
	/// </summary>
	public enum SaveType{Unsecure = 0, BasicScramble};

}
