/*
 * Shows one full-screen menu at a time, fading the old one out before the next is enabled. A
 * background tone and a sliding money panel react to which menu is coming in. Every switch goes
 * through ChangeTo. It first decides the tone and panel changes by comparing _currentMenu with the
 * next menu, then starts the SwitchMenus coroutine, which replaces _currentMenu only after the old
 * menu has faded. Game-over and character-unlock events bring up the results menu and the award
 * animation. The tutorial menu's completion event runs whatever action was stored when it was
 * opened.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DorvoRa;

public class MenuManager : MonoBehaviour
{
    [SerializeField]
    private Image BackgroundTone;

    [SerializeField]
    private float ToneAppearTime;

    [SerializeField]
    private GraphicRaycaster Raycaster;

    [SerializeField]
    private GameObject MainMenu;

    [SerializeField]
    private GameObject CharacterShopMenu;

    [SerializeField]
    private GameObject GameMenu;

    [SerializeField]
    private GameObject ResultsMenu;

    [SerializeField]
    private GameObject StarShopMenu;

    [SerializeField]
    private Tutorial TutorialMenu;

    [SerializeField]
    public AwardAnimation AwardAnimation;

    [SerializeField]
    private GameObject MoneyPanel;

    [SerializeField]
    private float MoneyPanelHideDistance;

    /// <summary>
    /// The menu now on screen, null until the first switch ends. It is replaced only after the 0.25
    /// second fade in SwitchMenus, so a ChangeTo made during that fade still compares against the
    /// menu being left.
    /// </summary>
    private GameObject _currentMenu;

    /// <summary>
    /// The money panel's anchored position while hidden; shown is MoneyPanelHideDistance to its left.
    /// </summary>
    private Vector2 _moneyPanelHiddenPosition;

    /// <summary>
    /// What to open after Tutorial menu
    /// </summary>
    private System.Action _afterTutorialAction;

    /// <summary>
    /// Menus without background tone or some game Object
    /// </summary>
    GameObject[] _withoutBackground;
    /// <summary>
    /// Menus that hide the money panel. Entering one from a menu outside the list slides the panel
    /// out, and leaving one for a menu outside the list slides it back in.
    /// </summary>
    GameObject[] _withoutCoins;

    private void Awake()
    {
        _withoutBackground = new GameObject[] { GameMenu }; // without background tone
        // TutorialMenu must already be assigned, since its gameObject is read here and its
        // completion event is subscribed on the next line.
        _withoutCoins = new GameObject[] { MainMenu, TutorialMenu.gameObject } ;

        TutorialMenu.OnTutorialComplete += OnTutorialComplete;
        // The money panel starts pushed off to the right by MoneyPanelHideDistance.
        // SwitchMoneyPanel slides it back in or out between this spot and the one that distance to
        // the left.
        MoneyPanel.GetComponent<RectTransform>().anchoredPosition += Vector2.right * MoneyPanelHideDistance;
        // Read after the shift, so this is the hidden spot. For example, a panel laid out at x = 0
        // with MoneyPanelHideDistance 200 is moved to x = 200, which is stored here; showing it
        // slides it back to x = 0.
        _moneyPanelHiddenPosition = MoneyPanel.GetComponent<RectTransform>().anchoredPosition;
        Game.Gameplay.GameOverEvent += GameOverEvent;
        Game.CharacterShop.CharacterUnlockedEvent += ShowAwardAnimation;
    }

    private void Start()
    {
        // On this first switch _currentMenu is null. SwitchMoneyPanel returns early, and
        // SwitchBackground sees neither null nor MainMenu in its list, so it does nothing. That is
        // why the tone is shown explicitly on the next line.
        ChangeTo(MainMenu);
        StartCoroutine(ShowBackground());
    }

    private void OnDestroy()
    {
        // The gameplay and shop events are unsubscribed here. The tutorial handler is not removed.
        Game.Gameplay.GameOverEvent -= GameOverEvent;
        Game.CharacterShop.CharacterUnlockedEvent -= ShowAwardAnimation;
    }

    private void GameOverEvent()
    {
        ChangeTo(ResultsMenu);
    }

    #region Public methods
    /// <summary>
    /// The Play button: starts a run; on the first launch the tutorial comes before the game menu.
    /// </summary>
    public void OnPlayClick()
    {
        // The run is started before the tutorial opens, so on a first launch play has begun while
        // the tutorial menu is on screen.
        Game.Gameplay.StartPlay();
        if (Game.Tutorial.IsFirstLaunch)
            OpenTutorial(OpenGameMenu);
        else
            OpenGameMenu();
    }

    public void OpenMainMenu()
    {
        ChangeTo(MainMenu);
    }

    public void OpenCharacterShopMenu()
    {
        ChangeTo(CharacterShopMenu);
    }

    public void OpenGameMenu()
    {
        ChangeTo(GameMenu);
    }

    public void OpenStarShopMenu()
    {
        ChangeTo(StarShopMenu);
    }

    /// <summary>
    /// nextMenu is stored and run once TutorialMenu reports completion. A later call replaces it,
    /// and null means nothing opens afterwards.
    /// </summary>
    public void OpenTutorial(System.Action nextMenu)
    {
        _afterTutorialAction = nextMenu;
        ChangeTo(TutorialMenu.gameObject);
    }

    private void OnTutorialComplete()
    {
        if (_afterTutorialAction != null)
            _afterTutorialAction();
    }

    public void ShowAwardAnimation(CharacterShopItem character)
    {
        AwardAnimation.Show(character);
    }
    #endregion

    private void ChangeTo(GameObject nextMenu)
    {
        // The tone and the money panel are decided before SwitchMenus starts, while _currentMenu
        // still holds the menu being left.
        SwitchBackground(nextMenu);
        SwitchMoneyPanel(nextMenu);
        StartCoroutine(SwitchMenus(nextMenu));
    }

    /// <summary>
    /// The tone changes only when crossing the list boundary. MainMenu to GameMenu hides it,
    /// GameMenu to ResultsMenu shows it again with a new random colour, and ResultsMenu to MainMenu
    /// leaves it as it is.
    /// </summary>
    private void SwitchBackground(GameObject nextMenu)
    {
        if (!_withoutBackground.Contains(_currentMenu) &&
            _withoutBackground.Contains(nextMenu))
            StartCoroutine(HideBackground());
        else if (_withoutBackground.Contains(_currentMenu) &&
                !_withoutBackground.Contains(nextMenu))
            StartCoroutine(ShowBackground());
    }

    private void SwitchMoneyPanel(GameObject nextMenu)
    {
        // With no menu yet shown there is nothing to compare against, so the panel keeps the
        // hidden position set in Awake.
        if (_currentMenu == null)
            return;

        // Each slide starts from the current position and ends at the hidden or shown spot, so a
        // second slide started before the first one ends still leaves the panel there.
        if (!_withoutCoins.Contains(_currentMenu) &&
            _withoutCoins.Contains(nextMenu))
        {
            RectTransform moneyRect = MoneyPanel.GetComponent<RectTransform>();
            // Slides the panel out to the hidden spot over 1 second with cubic ease-out.
            MiratraTween.TweenRectPosition(moneyRect, new TweenSettings<Vector2>()
            {
                StartValue = moneyRect.anchoredPosition,
                EndValue = _moneyPanelHiddenPosition,
                Duration = 1,
                Easing = new EasingFunction(Ease.OutCubic),
            });
        }

        else if (_withoutCoins.Contains(_currentMenu) &&
            !_withoutCoins.Contains(nextMenu))
        {
            RectTransform moneyRect = MoneyPanel.GetComponent<RectTransform>();
            // The shown spot is the hidden spot minus the distance. With a hidden x of 200 and a
            // distance of 200, the panel ends at x = 0.
            MiratraTween.TweenRectPosition(moneyRect, new TweenSettings<Vector2>()
            {
                StartValue = moneyRect.anchoredPosition,
                EndValue = _moneyPanelHiddenPosition - Vector2.right * MoneyPanelHideDistance,
                Duration = 1,
                Easing = new EasingFunction(Ease.OutCubic),
            });
        }
    }

    private IEnumerator SwitchMenus(GameObject nextMenu)
    {
        Raycaster.enabled = false; // No clicks while the transition runs

        // If current menu is not null
        if (_currentMenu != null)
        {
            // The old menu fades to alpha 0 over 0.25 seconds before it is deactivated. Without a
            // CanvasGroup, Fade ends at once and the menu is simply turned off.
            yield return StartCoroutine(Fade(_currentMenu.GetComponent<CanvasGroup>(), 0, 0.25f));
            _currentMenu.SetActive(false);
        }
        _currentMenu = nextMenu;

        // If there is a menu to go to
        if (_currentMenu != null)
        {
            _currentMenu.SetActive(true);
            CanvasGroup canvasGroup = _currentMenu.GetComponent<CanvasGroup>();
            // Alpha is put back to 1 because leaving this menu earlier faded it to 0. GameMenu is
            // skipped, so its alpha is left untouched here.
            if (canvasGroup != null && _currentMenu != GameMenu)
                canvasGroup.alpha = 1;
        }

        Raycaster.enabled = true;
    }

    #region Fade
    /// <summary>
    /// Moves the alpha from its current value to the target using frame time. Mathf.Lerp clamps its
    /// ratio, and the last line sets the exact target. For example, with time 0.25 and 0.1 second
    /// frames the ratios are 0.4, 0.8 and then 1.2, which clamps to 1.
    /// </summary>
    private IEnumerator Fade(CanvasGroup canvasGroup, float alpha, float time)
    {
        if (canvasGroup == null)
            yield break;

        float elapsedTime = 0;
        float StartValue = canvasGroup.alpha;
        while (elapsedTime < time)
        {
            elapsedTime += Time.deltaTime;

            canvasGroup.alpha = Mathf.Lerp(StartValue, alpha, elapsedTime / time);
            yield return null;
        }
        canvasGroup.alpha = alpha;
    }
    #endregion

    #region Backgroung tone
    /// <summary>
    /// Fades the tone in by writing the material's "_Color" each frame over ToneAppearTime. The
    /// final colour is written to the Image's color, which HideBackground later reads as its
    /// starting point.
    /// </summary>
    public IEnumerator ShowBackground()
    {
        BackgroundTone.gameObject.SetActive(true);

        Material bkgMaterial = BackgroundTone.material;

        // Multiplying a Color scales all four channels, so alpha stays 0 while the hue darkens.
        // For example, (1, 0.5, 0) becomes (0.32, 0.16, 0). The next line raises only the alpha,
        // to 0.6.
        Color startColor = H.RandomRainbowColor().WithAlpha(0) * 0.32f;
        Color endColor = startColor.WithAlpha(0.6f);

        float elapsedTime = 0;
        while (elapsedTime < ToneAppearTime)
        {
            elapsedTime += Time.deltaTime;

            bkgMaterial.SetColor("_Color", Color.Lerp(startColor, endColor, elapsedTime / ToneAppearTime));

            yield return null;
        }
        BackgroundTone.color = endColor;
    }

    /// <summary>
    /// Waits 0.05 seconds, fades the tone's alpha to 0 over ToneAppearTime, then turns the tone
    /// object off. If ToneAppearTime is 0 the loop is skipped and the final values are set at once.
    /// </summary>
    public IEnumerator HideBackground()
    {
        yield return new WaitForSeconds(0.05f);
        Color startColor = BackgroundTone.color;
        Color endColor = startColor.WithAlpha(0);
        Material bkgMaterial = BackgroundTone.material;

        float elapsedTime = 0;
        while (elapsedTime < ToneAppearTime)
        {
            elapsedTime += Time.deltaTime;

            bkgMaterial.SetColor("_Color", Color.Lerp(startColor, endColor, elapsedTime / ToneAppearTime));

            yield return null;
        }
        BackgroundTone.color = endColor;
        BackgroundTone.gameObject.SetActive(false);
    }
    #endregion
}
