using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One bird in the shop grid: shows its icon, dimmed and with a lock while locked; a click selects an
/// unlocked bird or buys a locked one when the money covers the cost.
/// </summary>
public class CharacterButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Image _icon;

    [SerializeField]
    private GameObject _lock;

    [SerializeField]
    private Color _lockedColor = new Color(0, 0, 0, 0.5f);

    private CharacterShopItem _character;

    private void Awake()
    {
        Game.CharacterShop.CharacterUnlockedEvent += OnCharacterUnlocked;
    }

    private void OnDestroy()
    {
        Game.CharacterShop.CharacterUnlockedEvent -= OnCharacterUnlocked;
    }

    public void SetCharacter(CharacterShopItem character)
    {
        _character = character;
        UpdateView();
    }

    private void UpdateView()
    {
        _icon.sprite = _character.Icon;
        _icon.color = _character.IsUnlocked ? Color.white : _lockedColor;
        _lock.SetActive(!_character.IsUnlocked);
    }

    private void OnCharacterUnlocked(CharacterShopItem character)
    {
        if (character == _character)
        {
            UpdateView();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_character.IsUnlocked)
        {
            Game.CharacterShop.CurrentCharacter = _character;
        }
        else if (Game.Money.Current >= Game.CharacterShop.CurrentCost)
        {
            _character.Unlock(true);
            Game.CharacterShop.CurrentCharacter = _character;
        }
    }
}
