/*
 * Spins the object around Z at RotateSpeed degrees per second and resets X and Y rotation to zero.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
    public float RotateSpeed;
    void Update()
    {
        transform.rotation = Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z + RotateSpeed * Time.deltaTime);
    }
}
