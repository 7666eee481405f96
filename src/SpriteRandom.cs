/*
 * Assigns a random sprite from the list in the first LateUpdate after start or after each pool
 * spawn, so reused objects get a new look.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteRandom : MonoBehaviour
{
    [SerializeField]
    private List<Sprite> PossibleSprites;

    private SpriteRenderer _renderer;

    private bool _initialized;


    void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
    }

    void OnSpawned()
    {
        _initialized = false;
    }

    void LateUpdate()
    {
        if (!_initialized)
            Initialize();
    }

    void Initialize()
    {
        _initialized = true;

        // Without a SpriteRenderer no sprite is picked.
        if (_renderer == null)
            return;

        _renderer.sprite = PossibleSprites[Random.Range(0, PossibleSprites.Count)];
    }
}
