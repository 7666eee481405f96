/*
 * Bobs an object up and down at a fixed spot along the field. The random speed and phase are
 * chosen on its first LateUpdate and again after each pool spawn.
 */
using static Game;
using UnityEngine;

public class Jumper : MonoBehaviour
{
    public float MinJumpHeight;
    public float MaxJumpHeight;
    public float MinJumpSpeed;
    public float MaxJumpSpeed;

    private float JumpSpeed;
    private float _currentJumpState;
    private float _position;   
    private bool _initialized;

    private void LateUpdate()
    {
        if (!_initialized)
        {
            Initialize();
        }
    }
    
    private void Update()
    {
        if (MaxJumpHeight < MinJumpHeight)
        {
            MaxJumpHeight = MinJumpHeight;
        }

        _currentJumpState += JumpSpeed * Time.deltaTime * Game.Difficulty.ObstacleSpeed;
        var height = MinJumpHeight + ((Mathf.Sin(_currentJumpState) + 1) / 2) *
            (MaxJumpHeight - MinJumpHeight);

        transform.localPosition = Field.ToCartesian(_position, height)
                                  + Vector3.forward * transform.localPosition.z;                       
    }

    private void Initialize()
    {
        _initialized = true;
        JumpSpeed = Random.Range(MinJumpSpeed, MaxJumpSpeed);
        // A random phase across a full cycle keeps neighbouring objects out of step.
        _currentJumpState = Random.Range(0, Mathf.PI * 2);
        // Keeps only the first polar component of the current position as the fixed spot along the
        // field.
        _position = Field.ToPolar(transform.position).x;        
    }

    void OnSpawned()
    {
        // Clears the flag so the next LateUpdate picks new values for a reused instance.
        _initialized = false;
    }    
}
