/*
 * Sets a random height above the field in the first LateUpdate after start or after each pool
 * spawn, keeping the distance along the field and Z.
 */
using UnityEngine;

public class VerticalPositioning : MonoBehaviour
{
    public float MinHeight;
    public float MaxHeight;

    public bool UseApectRatio;

    private FieldManager field;


    private bool _initialized;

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

        if (field == null)
            field = GetComponentInParent<FieldManager>() ?? Game.Field;

        var position = field.ToPolar(transform.localPosition);

        // With UseApectRatio the maximum is scaled by 0.5625 over the camera aspect, so it stays
        // the same at aspect 0.5625 and is halved at 1.125.
        position.y = Random.Range(MinHeight, MaxHeight*(UseApectRatio ? 0.5625f/Camera.main.aspect : 1f));

        transform.localPosition = field.ToCartesian(position) + Vector3.forward*transform.localPosition.z;
    }
}
