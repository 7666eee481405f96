/*
 * Advances the hero along the field at a speed that eases toward a menu, slow or fast target,
 * using the fast one while the mouse button is held during play. It then places and rotates the
 * object at the distance travelled.
 */
using static Game;
using UnityEngine;

public class HeroRunner : MonoBehaviour
{
    [SerializeField]
    private float MenuSpeed;

    [SerializeField]
    private float SlowSpeed;

    [SerializeField]
    private float DefaultSpeed;

    [SerializeField]
    private float FastSpeed;

    [SerializeField]
    private float Acceleration;

    public float CurrentDistance { get; set; }
    public float CurrentSpeed { get; private set; }

    private void Start()
    {
        CurrentSpeed = 0;
    }

    private void Update()
    {
        float targetSpeed;
        if (!Gameplay.IsPlaying)
        {
            targetSpeed = MenuSpeed;
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                Sound.PlaySpeedUp(.7f);                
            }

            CheckSpeed();
            if (Input.GetMouseButton(0))
            {
                targetSpeed = FastSpeed * Difficulty.BirdHorizontalSpeed;
            }
            else
            {
                targetSpeed = SlowSpeed * Difficulty.BirdHorizontalSpeed;
            }
        }

        // MoveTowards limits the change per frame: with Acceleration 10, a difficulty factor of 1
        // and a 0.1 s frame, the speed moves at most 1 unit toward the target.
        CurrentSpeed = Mathf.MoveTowards(CurrentSpeed, targetSpeed, 
            Acceleration * Time.deltaTime * Game.Difficulty.BirdHorizontalSpeed);

        CurrentDistance += CurrentSpeed * Time.deltaTime;

        // Keeps the object's current z, so only its position in the plane follows the field.
        transform.position = Field.ToCartesian(CurrentDistance, 0)
            + Vector3.forward * transform.position.z;

        transform.rotation = Field.RotationLength(CurrentDistance);
    }

    private void CheckSpeed()
    {
        // Enforces SlowSpeed <= DefaultSpeed <= FastSpeed and a non-negative Acceleration on the
        // inspector values; this runs only during play.
        if (DefaultSpeed < SlowSpeed)
        {
            DefaultSpeed = SlowSpeed;
        }

        if (FastSpeed < DefaultSpeed)
        {
            FastSpeed = DefaultSpeed;
        }

        if (Acceleration < 0)
        {
            Acceleration = 0;
        }
    }
}
