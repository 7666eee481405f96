using UnityEngine;

/// <summary>
/// Sits on each bird prefab: its shop icon, the theme it belongs to and whether it is unlocked, kept
/// in PlayerPrefs under the bird's name.
/// </summary>
public class CharacterShopItem : MonoBehaviour
{
    [SerializeField]
    private Sprite _icon;
    public Sprite Icon { get { return _icon; } }

    [SerializeField]
    private DecorationType _parentDecorator;
    public DecorationType ParentDecorator { get { return _parentDecorator; } }

    /// <summary>
    /// The starting bird is unlocked without a saved record.
    /// </summary>
    [SerializeField]
    private bool _unlockedByDefault;

    public bool IsUnlocked
    {
        get { return _unlockedByDefault || PlayerPrefs.GetInt("CharacterShop.Unlocked." + name, 0) == 1; }
    }

    /// <summary>
    /// Unlocks the bird, paying the shop's current cost when asked, and reports it to the shop.
    /// </summary>
    public void Unlock(bool pay)
    {
        if (pay)
        {
            Game.Money.Current -= Game.CharacterShop.CurrentCost;
        }
        PlayerPrefs.SetInt("CharacterShop.Unlocked." + name, 1);
        Game.CharacterShop.CharacterUnlocked(this);
    }
}
