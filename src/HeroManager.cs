using UnityEngine;

public class HeroManager : MonoBehaviour
{
    /// <summary>
    /// Определяет движение героя вдоль миров
    /// </summary>
    [SerializeField]
    private HeroRunner _runner;
    public HeroRunner Runner { get { return _runner; } }


    /// <summary>
    /// Отвечает за прыжки и высоту полёта
    /// </summary>
    [SerializeField]
    private HeroJumper _jumper;
    public HeroJumper Jumper { get { return _jumper; } }
    
    /// <summary>
    /// Текущий образ игрока
    /// </summary>
    [SerializeField]
    private GameObject _image;
    public GameObject Image { get { return _image; } }

	/// <summary>
    /// Метод вызывается движком
	/// </summary>
    private void Awake()
    {
        // Relies on Game and GameplayManager being set before this Awake runs.
        Game.Gameplay.StartPlayEvent += OnStartPlay;
        Game.Gameplay.GameOverEvent += OnGameOver;
    }

	/// <summary>
    /// Отписывается от событий игрового процесса
	/// </summary>
	private void OnDestroy()
    {
        Game.Gameplay.StartPlayEvent -= OnStartPlay;
        Game.Gameplay.GameOverEvent -= OnGameOver;
    }

	/// <summary>
	/// Метод вызывается при окончании игры
	/// </summary>
    private void OnGameOver()
    {
        _image.GetComponent<BirdAnimation>().OnDead();
    }

	/// <summary>
	/// Метод вызывается при старте игры
	/// </summary>
    private void OnStartPlay()
    {
        Jumper.gameObject.SetActive(true);
        SetCharacterImage();
        _image.GetComponent<BirdAnimation>().OnAppear();
    }

    /// <summary>
    /// Заменяет образ игрока
    /// </summary>
    private void SetCharacterImage()
    {
        if (Image != null)
        {
            Destroy(Image);
        }

        // The character is created offset along the jumper's right axis, then reparented with
        // worldPositionStays false, so its local transform stays as it was in the prefab.
        _image = Instantiate(Game.CharacterShop.CurrentCharacter.gameObject, _jumper.transform.position - _jumper.transform.right * 500, Quaternion.identity);
        _image.transform.SetParent(_jumper.transform, false);

        // With the invincibility cheat on, the collider is removed so nothing can hit the
        // character.
        if (Game.Cheat.CheatsEnabled && Game.Cheat.IsInvincible)
        {
            Destroy(_image.GetComponent<Collider2D>());
        }
    }
}
