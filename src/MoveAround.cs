/*
 * Moves the object along the field at a random speed between MinSpeed and MaxSpeed, keeping its Z
 * and facing along the field.
 */
using UnityEngine;

public class MoveAround : MonoBehaviour
{
    public float MinSpeed;
    public float MaxSpeed;

    private float _randomSpeed;

    void Start()
    {
        _randomSpeed = Random.Range(MinSpeed, MaxSpeed);
    }


    void Update()
    {
        var currentDistance = Game.Field.ToPolar(transform.position);

        currentDistance.x += _randomSpeed * Time.deltaTime;

        transform.position = Game.Field.ToCartesian(currentDistance) +
                             Vector3.forward * transform.position.z;

        transform.rotation = Game.Field.RotationLength(currentDistance.x);
    }


    void OnSpawned()
    {
        // A new speed is drawn each time the object is spawned from the pool.
        Start();
    }
}
