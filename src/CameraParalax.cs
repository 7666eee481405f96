/*
 * Shifts the object left from its starting local position by its distance along the field from the
 * camera, scaled by the parallax coefficient.
 */
using UnityEngine;

public class CameraParalax : MonoBehaviour
{
    [SerializeField]
    private float _paralaxCoefficient;
    private Vector3 _startLocal;

    void Start()
    {
        _startLocal = transform.localPosition;
    }

    void LateUpdate()
    {
        var targetPos = Game.Field.ToPolar(transform.position);

        var deltaDistance = Game.Field.DeltaDistance(targetPos.x, Game.Field.CameraPosition);

        transform.localPosition = _startLocal + Vector3.left * deltaDistance * _paralaxCoefficient;
    }


}
