/*
 * Places decorations in a band around the camera while its Decorator's theme is shown, and clears
 * them when the theme is hidden. OnShow puts a spawn cursor half a visible distance behind the
 * camera. Each Update spawns the chosen decoration while the cursor is less than half a visible
 * distance ahead. It then picks the next prefab by weighted random choice and advances the cursor
 * by a random gap of at least that prefab's MinWidth. Spawned objects are queued in placement
 * order, so removal only needs to check the oldest one. On a field other than Game.Field,
 * decorations are parented there, scaled by ScaleFromMainField, turned 180 degrees and not
 * animated.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class DefaultDecorationSpawner : MonoBehaviour
{
  public const float DefaultVisibleDistance = 3300;

  [SerializeField]
  private Decorator _decorator;
  [SerializeField]
  private MinMaxFloat _distanceBetweenDecorations;
  
  private Queue<GameObject> _spawnedDecorations = new Queue<GameObject>();

  [SerializeField]
  private float _visibleDistance;

  public float VisibleDistance
  {
    // The serialized value is added to the 3300 base. For example, 700 gives 4000, so decorations
    // exist from 2000 behind the camera to 2000 ahead of it.
    get { return _visibleDistance + DefaultVisibleDistance; }
  }

  [SerializeField]
  private FieldManager _field;

  [SerializeField]
  private DecorationSpawnSettings[] _decorations;

  [SerializeField]
  private bool _spawnOnInit = true;

  /// <summary>
  /// Position of the last placed decoration, used to enforce the next prefab's MinWidth.
  /// </summary>
  private float _previousDecorationPositon;
  private float _nextDecorationPosition;
  private DecorationSpawnSettings _nextDecoration;
  private float _probabilitySum;

  private bool _spawning;
  /// <summary>
  /// True from OnShow until the cursor first reaches the far edge. Decorations placed during this
  /// fill get the Show animation; later ones are set straight to their finished state through
  /// Common.
  /// </summary>
  private bool _initialSpawn;

  private void Awake()
  {
    if (_field == null)
    {
      _field = Game.Field;
    }
    CalculateProbabilitySum();

    _decorator.ShowEvent += OnShow;
    _decorator.HideEvent += OnHide;
  }

  private void OnDestroy()
  {
    _decorator.ShowEvent -= OnShow;
    _decorator.HideEvent -= OnHide;
  }

  #region Event handlers

  private void OnShow()
  {
    _spawning = true;
    _nextDecorationPosition = Game.Field.CameraPosition - VisibleDistance / 2;
    _previousDecorationPositon = _nextDecorationPosition;
    _initialSpawn = true;
    DecideNextSpawn();
  }

  private void OnHide()
  {
    _spawning = false;
    while(_spawnedDecorations.Count > 0)
    {
      var decoration = _spawnedDecorations.Dequeue();
      var showHide = decoration.GetComponent(typeof(IShowAndHideAnimation)) as IShowAndHideAnimation;
      if (showHide != null)
      {
        // On the main field each decoration plays Hide with destroy set after a random delay of up
        // to 0.5 s. On another field it is handed off with a 3 s delay and no animation.
        if (_field == Game.Field)
        {
          StartCoroutine(showHide.Hide(Random.Range(0, 0.5f), _decorator.Pool, destroy: true));
        }
        else
        {
          H.DestroyOrDespawn(decoration, _decorator.Pool, delay: 3f);
        }
      }
      else
      {
        H.DestroyOrDespawn(decoration, _decorator.Pool);
      }
    }
  }

  #endregion

  #region Updates

  private void Update()
  {
    if (_spawning)
    {
      // At most one decoration is placed per frame, so the initial fill takes several frames. Once
      // the cursor is past the far edge, _initialSpawn stays off until the next OnShow.
      if (_nextDecorationPosition < Game.Field.CameraPosition + VisibleDistance/2)
      {
        Spawn();
        DecideNextSpawn();

      }
      else
      {
        _initialSpawn = false;
      }
    }
    RemovePassedDecorations();
  }

  private void Spawn()
  {
    // With _spawnOnInit false the initial fill places nothing but still advances the cursor, so
    // the band starts empty and fills only from the far edge.
    if (_spawnOnInit || !_initialSpawn)
    {
      var decoration = _decorator.Pool.Spawn(_nextDecoration.Prefab.transform).gameObject;
      if (_field != Game.Field)
      {
        decoration.transform.SetParent(_field.transform, false);
      }
      else
      {
        decoration.transform.SetParent(transform, false);
      }
      decoration.transform.localPosition = _field.ToCartesian(_nextDecorationPosition * _field.ScaleFromMainField);
      decoration.transform.localRotation = _field.RotationLength(_nextDecorationPosition * _field.ScaleFromMainField);
      if (_field != Game.Field)
      {
        decoration.transform.Rotate(0, 0, 180);
      }

      var showHide = decoration.GetComponent(typeof(IShowAndHideAnimation)) as IShowAndHideAnimation;
      if (showHide != null && _field == Game.Field)
      {
        if (_initialSpawn)
        {
          (showHide as MonoBehaviour).StartCoroutine(showHide.Show(Random.Range(0, 0.5f), _decorator.Pool));
        }
        else
        {

          showHide.Common();
        }
      }
      _spawnedDecorations.Enqueue(decoration);
    }

    _previousDecorationPositon = _nextDecorationPosition;
    // Steps past this decoration's MinWidth before DecideNextSpawn adds the random gap.
    _nextDecorationPosition += _nextDecoration.MinWidth;
  }

  private void DecideNextSpawn()
  {
    var num = GetRandomDecorationNum();
    _nextDecoration = _decorations[num];
    _nextDecorationPosition += _distanceBetweenDecorations.Random();
    // Example: previous at 100 with MinWidth 50 puts the cursor at 150, and a gap of 20 gives 170.
    // If the new prefab's MinWidth is 80, then 170 - 100 = 70 < 80, so the cursor moves to 180.
    if (_nextDecorationPosition - _previousDecorationPositon < _decorations[num].MinWidth)
    {
      _nextDecorationPosition = _previousDecorationPositon + _decorations[num].MinWidth;
    }
  }

  private void RemovePassedDecorations()
  {
    if (_spawnedDecorations.Count > 0)
    {
      var obj = _spawnedDecorations.Peek();
      // Entries that are gone or no longer spawned in the pool are dropped without despawning. At
      // most one entry leaves the queue per frame.
      if (obj != null && _decorator.Pool.IsSpawned(obj.transform))
      {
        var distance = Game.Field.DeltaDistance(Game.Field.ToPolar(obj.transform.position).x,
          Game.Field.CameraPosition);
        // Only objects more than half the visible distance on the negative side of the camera are
        // despawned.
        if (distance < -VisibleDistance/2)
        {
          _decorator.Pool.Despawn(obj.transform, _decorator.Pool.transform);
          _spawnedDecorations.Dequeue();
        }
      }
      else
      {
        _spawnedDecorations.Dequeue();
      }
    }
  }

  #endregion

  #region Helpers
  [System.Serializable]
  private class DecorationSpawnSettings
  {
    [SerializeField]
    public GameObject Prefab;
    [SerializeField]
    public float Probability;
    [SerializeField]
    public float MinWidth;
  }

  private void CalculateProbabilitySum()
  {
    foreach (var decoration in _decorations)
    {
      _probabilitySum += decoration.Probability;
    }
  }

  private int GetRandomDecorationNum()
  {
    // Weighted pick. For example, with probabilities 1 and 3 the sum is 4. A draw of 2.5 skips
    // index 0 (1 > 2.5 fails), drops to 1.5 and picks index 1 because 3 > 1.5. The final return
    // covers a draw that no entry exceeds.
    var number = Random.Range(0, _probabilitySum);
    for (var i = 0; i < _decorations.Length; i++)
    {
      if (_decorations[i].Probability > number)
      {
        return i;
      }
      number -= _decorations[i].Probability;
    }
    return _decorations.Length - 1;
  }

  #endregion
}
