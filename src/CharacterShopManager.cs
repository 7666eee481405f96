/*
 * Keeps the shop's bird characters. It indexes the inspector list by object name, restores the
 * saved selection and counts how many birds are unlocked. Selection goes through SelectCharacter,
 * which saves the name to PlayerPrefs and raises CharacterSelectedEvent. CharacterUnlocked raises
 * CharacterUnlockedEvent and submits the count achievements, and UnlockRandom picks a bird to
 * unlock and select. Awake must run before anything reads Characters or CurrentCharacter.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CharacterShopManager : MonoBehaviour
{
    [SerializeField]
    private List<CharacterShopItem> _items;

    [SerializeField]
    private List<CharacterShopItem> _bestBirds;

    private CharacterShopItem _currentCharacter;
    /// <summary>
    /// Seeded in Awake from the items already unlocked and raised by CharacterUnlocked;
    /// UnlockRandom treats the value 1 as only the starting bird being owned.
    /// </summary>
    private int _unlockedCharacters;

    public Dictionary<string, CharacterShopItem> Characters = new Dictionary<string,CharacterShopItem>();


    public event Action<CharacterShopItem> CharacterUnlockedEvent;
    public event Action<CharacterShopItem> CharacterSelectedEvent;

    public List<CharacterShopItem> SortedCharacters
    {
        get { return _items; }
    }

    public CharacterShopItem CurrentCharacter
    {
        get { return _currentCharacter; }
        set { SelectCharacter(value); }
    }


    public int CurrentCost
    {
        get { return Game.Difficulty.Settings.BirdsCost; }
    }

    private void Awake()
    {
        foreach (var item in _items)
        {
            // Dictionary.Add throws on a duplicate key, so every item in _items needs a distinct
            // object name.
            Characters.Add(item.name, item);
            if (item.IsUnlocked)
                _unlockedCharacters++;
        }

        string current = PlayerPrefs.GetString("CharacterShop.Current", "BirdDefault");

        if (!Characters.TryGetValue(current, out _currentCharacter))
        {
            // A saved name that matches no item falls back to the dictionary's first entry; an
            // empty _items list makes First throw.
            _currentCharacter = Characters.First().Value;
        }
    }

    private void SelectCharacter(CharacterShopItem character)
    {
        // Reselecting the current bird neither rewrites PlayerPrefs nor raises the event.
        if (_currentCharacter != character)
        {
            _currentCharacter = character;
            PlayerPrefs.SetString("CharacterShop.Current", character.name);
            NotifyCharacterSelected();
        }
    }

    private void NotifyCharacterSelected()
    {
        if (CharacterSelectedEvent != null)
        {
            CharacterSelectedEvent(_currentCharacter);
        }
    }

    public void CharacterUnlocked(CharacterShopItem characterShopItem)
    {
        _unlockedCharacters++;
        if (CharacterUnlockedEvent != null)
        {
            CharacterUnlockedEvent(characterShopItem);
        }

        // The thresholds are checked independently, so at 17 unlocked birds both the 8 and 16
        // achievements are submitted again on every later unlock.
        if (_unlockedCharacters >= 8)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementBirds8);
        }
        if (_unlockedCharacters >= 16)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementBirds16);
        }
        if (_unlockedCharacters >= 24)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementBirds24);
        }
        if (_unlockedCharacters >= 32)
        {
            Game.Social.SubmitAchievement(MobileId.AchievementBirds32);
        }
    }

    public void UnlockRandom()
    {
        // With only the starting bird owned, the pick comes from _bestBirds instead of all locked
        // birds.
        if (_unlockedCharacters == 1)
        {
            var character = _bestBirds.GetRandomElement();
            character.Unlock(false);
            SelectCharacter(character);
            return;
        }

        var locked = GetLockedCharacters();
        if (locked.Count == 0)
            return;

        var random = locked.GetRandomElement();
        random.Unlock(false);
        SelectCharacter(random);
    }

    public List<CharacterShopItem> GetLockedCharacters()
    {
        return _items.FindAll(item => !item.IsUnlocked);
    }
}
