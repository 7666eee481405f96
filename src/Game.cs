/*
 * Keeps the inspector-assigned manager references behind static properties, so any script can
 * reach them through this single instance. Awake stores the instance, so the static accessors work
 * only once it has run. The object also survives scene loads, runs delayed callbacks as
 * coroutines, and on pause schedules a local gift notification that resume cancels. Start requests
 * a promo on Android when ads are not disabled and sets a windowed resolution on the Windows
 * player.
 */
using UnityEngine;

// Содержит ссылки на все ключевые менеджеры

public class Game : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if another Game wakes later, it replaces this reference.
    /// </summary>
    private static Game _instance;


    [SerializeField] private FieldManager _field;
    public static FieldManager Field { get { return _instance._field; } }

    [SerializeField] private MoneyManager _money;
    public static MoneyManager Money { get { return _instance._money; } }

    [SerializeField] private LanguageManager _language;
    public static LanguageManager Language { get { return _instance._language; } }

    [SerializeField] private ScoreManager _score;
    public static ScoreManager Score { get { return _instance._score; } }

    [SerializeField] private GameplayManager _gameplay;
    public static GameplayManager Gameplay { get { return _instance._gameplay; } }

    [SerializeField] private HeroManager _hero;
    public static HeroManager Hero { get { return _instance._hero; } }

    [SerializeField] private MenuManager _menu;
    public static MenuManager Menu { get { return _instance._menu; } }

    [SerializeField] private CharacterShopManager _characterShop;
    public static CharacterShopManager CharacterShop { get { return _instance._characterShop; } }

    [SerializeField] private CheatManager _cheat;
    public static CheatManager Cheat { get { return _instance._cheat; } }

    [SerializeField] private DecorationManager _decoration;
    public static DecorationManager Decoration { get { return _instance._decoration; } }

    [SerializeField] private MusicManager _music;
    public static MusicManager Music { get { return _instance._music; } }

    [SerializeField] private SoundManager _sound;
    public static SoundManager Sound { get { return _instance._sound; } }

    [SerializeField] private InAppManager _inApp;
    public static InAppManager InApp { get { return _instance._inApp; } }

    [SerializeField]
    public LocalizedString GiftNotificationText;

    [SerializeField] private HeyzapManager _advertising;
    public static HeyzapManager Advertising { get { return _instance._advertising; } }

    [SerializeField] 
    private SocialManager _social;
    public static SocialManager Social { get { return _instance._social; } }

    [SerializeField]
    private TutorialManager _tutorial;
    public static TutorialManager Tutorial { get { return _instance._tutorial; } }
    
    [SerializeField]
    private DifficultyManager _difficulty;
    public static DifficultyManager Difficulty { get { return _instance._difficulty; } }

    public static Game Instance { get { return _instance; } }

    /// <summary>
    /// Method Awake is called by Unity Engine
    /// </summary>
    private void Awake()
    {
        // Keeps the hub and its managers alive across scene loads.
        DontDestroyOnLoad(gameObject);

        // Compiles shaders up front so first use of a material does not stall a frame.
        Shader.WarmupAllShaders();
        _instance = this;
    }
	
	void Start()
	{
        if (!HeyzapManager.IsAdsDisabled && Application.platform == RuntimePlatform.Android)
        {
            KetchappPromo.RequestKetchappPromo();
        }

        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // WindowSize is truncated to whole pixels, and false means windowed, not fullscreen.
            Screen.SetResolution((int)WindowSize.x, (int)WindowSize.y, false);
        }
    }

    /// <summary>
    /// Read only by Start, on the Windows player.
    /// </summary>
    [SerializeField]
    public Vector2 WindowSize;

    /// <summary>
    /// Выполняет код делегата спустя заданное время
    /// </summary>
    /// <param name="callback">Код, который необходимо выполнить</param>
    /// <param name="delay">Задержка</param>
    /// <param name="random">Необходимо ли случайное значение задержки</param>
    public static void DelayedCall(System.Action callback, float delay = 1f, bool random = true)
    {
        // With the default random = true the actual delay is uniform in [0, delay], so pass false
        // for an exact wait. The coroutine runs on this instance, so it stops if the Game object
        // is disabled or destroyed.
        Instance.StartCoroutine(DelayedCallProcess(callback, delay, random));
    }
    /// <summary>
    /// Its own defaults never apply, because DelayedCall always passes all three arguments.
    /// </summary>
    private static System.Collections.IEnumerator DelayedCallProcess(System.Action callback, float delay = 1f, bool random = false)
    {
        // The float Random.Range includes both ends, so a zero delay is possible.
        yield return new WaitForSeconds(random ? Random.Range(0f, delay) : delay);
        if (callback != null)
        {
            callback();
        }
    }
    /// <summary>
    /// Forces a collection when focus returns.
    /// </summary>
    private void OnApplicationFocus(bool focusStatus)
    {
        Debug.Log("Focus: " + focusStatus);
        if (focusStatus)
        {
            System.GC.Collect();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        Debug.Log("Pause: " + pause);
        // On pause, any previous gift reminder is replaced by one fired after the interval for the
        // current AwardButton step, given in minutes and converted to seconds. Past the end of
        // GiftTimeInMinutes the last interval repeats, as in AwardButton.
        if (pause)
        {
            // -1 marks that no notification is pending.
            if (_awardButton.LocalNotificationID != -1)
            {
                UM_NotificationController.Instance.CancelLocalNotification(_awardButton.LocalNotificationID);
            }
            // Example: GiftTimeInMinutes [5, 30, 60] with CurrentInterval 4 uses index 2, a delay
            // of 3600 seconds.
            _awardButton.LocalNotificationID = UM_NotificationController.Instance.ScheduleLocalNotification("Around the World",
                GiftNotificationText.Current, Game.Difficulty.Settings.GiftTimeInMinutes[Mathf.Min(_awardButton.CurrentInterval, Game.Difficulty.Settings.GiftTimeInMinutes.Count - 1)] * 60);
        }
        else
        {
            System.GC.Collect();
            // On resume the pending reminder is removed.
            if (_awardButton.LocalNotificationID != -1)
            {
                UM_NotificationController.Instance.CancelLocalNotification(_awardButton.LocalNotificationID);
                // The reset lets the next pause skip the cancel.
                _awardButton.LocalNotificationID = -1;
            }
        }
    }

    /// <summary>
    /// Shared with AwardButton, which holds the notification ID and the current gift step read
    /// above.
    /// </summary>
    [SerializeField] private AwardButton _awardButton;
}
