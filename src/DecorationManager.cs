using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Swaps the active Decorator as the score crosses each ScoreToNextBackgound step, fading the old
/// one out and the new one in over about two seconds.
/// </summary>
public class DecorationManager : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _backgroundGradient;
    public SpriteRenderer BackgroundGradient { get { return _backgroundGradient; } set { _backgroundGradient = value; } }

	/// <summary>
	/// Object on which the ground was deployed
	/// </summary>
    [SerializeField]
    private GameObject _ground;
    public GameObject Ground { get { return _ground; } set { _ground = value; } }
	
    [SerializeField]
	private Material _groundMaterial;
    public Material GroundMaterial { get { return _groundMaterial; } }

    [SerializeField]
    private MeshRenderer _surface;
    public MeshRenderer Surface { get { return _surface; } }

    public float CurrentContrejour { get; set; }
    [SerializeField]
    private Material[] _contrejourMaterials;
    public Material[] ContrejourMaterials { get { return _contrejourMaterials; } }

    public float ObstacleShineValue { get; set; }

	
	/// <summary>
	/// Distance from the ground object, on which appears ground
	/// </summary>
	[SerializeField]
    private float _groundOccurrenceDepth;
    public float GroundOccurrenceDepth { get { return _groundOccurrenceDepth; } }

    public Decorator[] Decorators;

    private int _currentDecoratorNum = 0;
    /// <summary>
    /// Current decorator
    /// </summary>
    public Decorator CurrentDecorator { get { return Decorators[CurrentDecoratorNum]; } }

    /// <summary>
    /// Current decorator number
    /// </summary>
    public int CurrentDecoratorNum { get { return _currentDecoratorNum; } }

    public event Action DecorationChangedEvent = () => { };

    /// <summary>
    /// Does change decoration process
    /// </summary>
    private bool _isChanging = false;

    private int _skipDecoration = 0;

	private Dictionary<DecorationType, int> _decoratorsDictionary = new Dictionary<DecorationType, int>();
	
	/// <summary>
	/// The Decorators array must be non-empty and each Decorator Type unique, or the dictionary Add
	/// throws on a duplicate key.
	/// </summary>
	void Start()
	{
		CurrentContrejour = Decorators[0].ContreJourPower;
		for(int i = 0; i < Decorators.Length; i++)
		{
			_decoratorsDictionary.Add(Decorators[i].Type, i);
		}
		
        // Tints are reset to white on start because shared materials keep changes made in an
        // earlier session.
        GroundMaterial.SetColor("_TintColor", Color.white);
        Surface.sharedMaterial.SetColor("_TintColor", Color.white);
        BackgroundGradient.sharedMaterial.SetColor("_TintColor", Color.white);

        ShowDecorator(DecorationFormula());
	}
	
	void Update()
	{
        // The D key advances the decoration by one step on non-mobile platforms only.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
        else
        {
            if (Input.GetKeyDown(KeyCode.D))
            {
                _skipDecoration++;
            }
        }        

        // Called every frame; ChangeDecorators ignores the request while a change runs or when the
        // number is unchanged.
        int newDecoratorNum = DecorationFormula();
        ChangeDecorators(newDecoratorNum);
	}

	
	/// <summary>
    /// Calculates the decoration depending on the current state
	/// </summary>
	/// <returns>
    /// Decorator number
	/// </returns>
    private int DecorationFormula()
	{
		// Count the current number of decoration
        int newDecoration = Game.Score.Current / Game.Difficulty.Settings.ScoreToNextBackgound + _skipDecoration;
		
		// Reduce to the range [0; Decorators.Length-1]
		newDecoration -= newDecoration / Decorators.Length * Decorators.Length;
		// Reduces the step modulo the decorator count; for example, score 250, step 100, skip 0
		// and 4 decorators give 2. Step 0 maps to the current character's parent decorator, and
		// steps up to that index shift down by one so the parent never repeats in the cycle.
		newDecoration = Mathf.Clamp(newDecoration, 0, Decorators.Length - 1);

		int parentDecoration = _decoratorsDictionary[Game.CharacterShop.CurrentCharacter.ParentDecorator];

		if (newDecoration == 0)
            return parentDecoration;
		if (newDecoration <= parentDecoration)
			return (newDecoration - 1);
		return newDecoration;
	}

    /// <summary>
    /// Launches a change in design  
    /// </summary>
    /// <param name="newDecoratorNum">New current numner of decorator</param>
    /// <returns>Does change started</returns>
    public bool ChangeDecorators(int newDecoratorNum)
	{
        // A second change cannot start until the fade-in of the previous one ends, so at most one
        // coroutine runs.
        if (_isChanging)
            return false;

        if (newDecoratorNum == _currentDecoratorNum)
			return false;
		
		StartCoroutine(ChangeDecoratorsProcess(newDecoratorNum));
        return true;
	}

    /// <summary>
    /// Decoration changes process
    /// </summary>
    /// <param name="newDecoratorNum">New current numner of decorator</param>
    /// <returns>Coroutine's enumerator</returns>
    private IEnumerator ChangeDecoratorsProcess(int newDecoratorNum)
    {
        _isChanging = true;

        // The decorator number switches only after the one-second fade-out, so CurrentDecorator
        // still refers to the old one during the fade.
        CurrentDecorator.Hide();

        // Timestamp for the end of the fade-out effect
        yield return new WaitForSeconds(1f);

        ShowDecorator(newDecoratorNum);

        // Timestamp for the end of the fade-in effect
        yield return new WaitForSeconds(1f);

        _isChanging = false;
    }

    /// <summary>
    /// Changes and enables decorator
    /// </summary>
    /// <param name="newDecoratorNum">New current numner of decorator</param>
    private void ShowDecorator(int newDecoratorNum)
	{
		_currentDecoratorNum = newDecoratorNum;

        CurrentDecorator.Show();

        NotifyDesignChanged();
	}
	
    /// <summary>
    /// Notifies all on the design change
    /// </summary>
    private void NotifyDesignChanged()
    {
        if (DecorationChangedEvent != null)
            DecorationChangedEvent();
    }
}
