/*
 * Keeps the scene's costume models and switches which one is visible, while prices, lock state,
 * IDs and the special-costume check are all asked of AGCharacterData by costume enum. The
 * Characters list, filled in the Inspector, pairs each enum with its model. UnlockSkinAndSelect
 * unlocks and selects through AGCharacterData first, then shows that costume's model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// the player's costume models; prices, locks and selection answer from AGCharacterData
/// </summary>
public class GranRunCharacters : MonoBehaviour
{
    public enum CharacterNames
    {
        Raver,
        Cone,
        Astro,
        Rapper,
        Mafia,
        Hero
    }

    /// <summary>
    /// Serializable so each entry of the Characters list can be edited in the Inspector.
    /// </summary>
    [Serializable]
    public class CharacterData
    {
        public CharacterNames characterName;
        public GameObject model;

        public void Deactivate()
        {
            model.SetActive(false);
        }
    }

    public List<CharacterData> Characters = new List<CharacterData>();

    public int GetPriceForPrefab(CharacterNames prefab)
    {
        return AGCharacterData.GetPriceForType(prefab);
    }

    public bool IsCharacterLocked(CharacterNames prefab)
    {
        return !AGCharacterData.GetDataForType(prefab).IsUnlocked;
    }

    public void UnlockSkinAndSelect(CharacterNames prefab)
    {
        AGCharacterData.GetDataForType(prefab).UnlockAndSelect();
        UpdateSkinForSelectedPrefab(prefab);
    }

    public CharacterNames GetCharacterEnum(int id)
    {
        return AGCharacterData.GetDataForID(id).CharacterEnum;
    }

    public CharacterData GetCharacterDataForPrefab(CharacterNames prefab)
    {
        // Returns null when no entry in Characters has that enum.
        return Characters.Find(data => data.characterName == prefab);
    }

    // Shows the given costume's model and hides the others.
    public void UpdateSkinForSelectedPrefab(CharacterNames prefab)
    {
        // Every listed model is touched, so a costume with no entry leaves all models hidden.
        foreach (CharacterData data in Characters)
        {
            if (data.characterName == prefab)
            {
                data.model.SetActive(true);
            }
            else
            {
                data.Deactivate();
            }
        }
    }

    // The selected costume is a special (promotional) one.
    public bool IsPromoCostume()
    {
        // SkinSelected stores a costume ID, which is turned into an enum before the
        // special-costume check.
        return AGCharacterData.GetIsSpecialCostume(GetCharacterEnum(PlayerData.SkinSelected));
    }

    public void Deactivate()
    {
        foreach (CharacterData data in Characters)
        {
            data.Deactivate();
        }
    }
}
