/*
 * Resizes an orthographic camera so a size tuned for 9:16 screens keeps the same width on other
 * aspect ratios, and shifts the camera vertically by part of the change.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour
{
    [SerializeField] private float _default9X16OrthoSize;

    void Update()
    {
        GetComponent<Camera>().orthographicSize = GetCurrentOrtho();
        transform.localPosition = new Vector3(transform.localPosition.x, GetLocalOffset(), transform.localPosition.z);
    }

    /// <summary>
    /// Aspect = width / height for value less than 1.
    /// 0.75f - 3x4, 0.5625f - 9x16.
    /// </summary>
    private float GetCurrentAspect()
    {
        return (float)Screen.width / Screen.height;
    }

    private float GetCurrentOrtho()
    {
        // On a 3:4 screen (aspect 0.75) with a default of 5, this gives 5 × 0.5625 / 0.75 = 3.75.
        // The offset is then (3.75 − 5) × 0.3 = −0.375.
        return _default9X16OrthoSize * 0.5625f / GetCurrentAspect();
    }

    private float GetLocalOffset()
    {
        return (GetCurrentOrtho() - _default9X16OrthoSize) * 0.3f;
    }
}
