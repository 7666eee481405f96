/*
 * Builds the character shop as swipeable pages of 16 buttons, each page with an indicator toggle.
 * Buttons appear one after another across _appearTime. Each unlock triggers the menu's award
 * animation. The back button is hidden while that animation shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterShopUI : MonoBehaviour
{
    [SerializeField] private Button _backButton;
    [SerializeField] private CharacterButton _buttonPrefab;
    [SerializeField] private GridLayoutGroup _gridPrefab;
    [SerializeField] private GameObject _pagePanel;
    [SerializeField] private HorizontalScrollSnap _rectSnap;
    [SerializeField] private Toggle _togglePrefab;
    [SerializeField] private GameObject _toggleHolder;
    [SerializeField] private float _appearTime;

    private Dictionary<CharacterShopItem, CharacterButton> _buttons = new Dictionary<CharacterShopItem, CharacterButton>();
    private List<GridLayoutGroup> _grids = new List<GridLayoutGroup>();
    private List<Toggle> _toggles = new List<Toggle>();

    void Awake()
    {
        // Panels must exist first, because GenerateButtons parents each button into _grids by
        // index.
        GeneratePanels();
        GenerateButtons();

        // Uses the same rounding-up page count as GeneratePanels; 20 characters give 2 pages.
        _rectSnap.ScreenCount = Mathf.CeilToInt(Game.CharacterShop.SortedCharacters.Count / 16f);
        _rectSnap.UpdatePosition();
        Game.CharacterShop.CharacterUnlockedEvent += OnCharacterUnlocked;

        // These handlers are never removed in OnDestroy.
        Game.Menu.AwardAnimation.OnShow += delegate { _backButton.gameObject.SetActive(false); };
        Game.Menu.AwardAnimation.OnClose += delegate { _backButton.gameObject.SetActive(true); };
    }

    private void GeneratePanels()
    {
        var count = Mathf.CeilToInt(Game.CharacterShop.SortedCharacters.Count / 16f);
        for (int i = 0; i < count; ++i)
        {
            var grid = Instantiate(_gridPrefab);
            grid.transform.SetParent(_pagePanel.transform, false);
            _grids.Add(grid);

            var toggle = Instantiate(_togglePrefab);
            toggle.transform.SetParent(_toggleHolder.transform, false);
            // Resets the instantiated toggle's local z to 0.
            toggle.transform.SetZLocalPosition(0);
            _toggles.Add(toggle);
        }
    }

    void LateUpdate()
    {
        var index = _rectSnap.CurrentScreen;
        for (int i = 0; i < _toggles.Count; ++i)
        {
            // Keeps exactly one toggle on, matching whichever page the scroll snap shows.
            _toggles[i].isOn = (i == index);
        }
    }

    void OnDestroy()
    {
        Game.CharacterShop.CharacterUnlockedEvent -= OnCharacterUnlocked;
    }

    private void GenerateButtons()
    {
        float buttonCounter = 0;
        for (int i = 0; i < Game.CharacterShop.SortedCharacters.Count; i++)
        {
            var character = Game.CharacterShop.SortedCharacters[i];
            var button = Instantiate(_buttonPrefab);
            // Integer division groups 16 buttons per page; index 16, the seventeenth character,
            // goes to the second grid.
            button.transform.SetParent(_grids[i / 16].transform, false);
            button.SetCharacter(character);
            button.GetComponent<TweenCircleButton>().StartTime = buttonCounter;
            // A character appearing twice in SortedCharacters would make Add throw.
            _buttons.Add(character, button);
            // Stagger step: with _appearTime 2 and 20 characters, buttons start 0.1 apart, the
            // last at 1.9.
            buttonCounter += _appearTime / Game.CharacterShop.SortedCharacters.Count;
        }
    }

    private void OnCharacterUnlocked(CharacterShopItem character)
    {
        Game.Menu.ShowAwardAnimation(character);
    }

    public void OnBackClick()
    {
        Game.Menu.OpenMainMenu();
    }
}
