/*
 * Sets the configured local position and rotation in the first LateUpdate after start, and again
 * after each time OnSpawned clears the flag.
 */
using UnityEngine;

public class LocateObject : MonoBehaviour
{
    [SerializeField]
    private Vector3 _position;

    [SerializeField]
    private Vector3 _rotation;

    private bool _initialized;

    void LateUpdate()
    {
        if (!_initialized)
            Initialize();
    }

    void Initialize()
    {
        _initialized = true;
        transform.localPosition = _position;
        transform.localRotation = Quaternion.Euler(_rotation);
    }


    void OnSpawned()
    {
        _initialized = false;
    }
}
