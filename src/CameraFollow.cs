/*
 * Advances the camera along the field at a speed scaled by difficulty. It pulls the camera forward
 * when the hero gets within the minimum gap, and ends the game when the hero falls more than the
 * maximum gap behind. At play start it places the hero relative to the camera and resets the
 * score.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    private float _cameraDistance;

    [SerializeField]
    private float _minGap, _maxGap, _height, _cameraSpeed;

    public float CurrentGap
    {
        get;
        private set;
    }

    public float CameraDistance { get { return _cameraDistance; } }

    private void LateUpdate()
    {
        _cameraDistance += Time.deltaTime * _cameraSpeed * Game.Difficulty.CameraSpeed;
        CurrentGap = _cameraDistance - Game.Hero.Runner.CurrentDistance;
        if (CurrentGap < _minGap)
        {
            var newCameraDistance = Game.Hero.Runner.CurrentDistance + _minGap;
            // The step is twice the shortfall times deltaTime, so the camera catches up gradually.
            // For example, a shortfall of 3 at 60 fps moves it 0.1 this frame.
            _cameraDistance = Mathf.MoveTowards(_cameraDistance, newCameraDistance,(newCameraDistance-_cameraDistance)*2f*Time.deltaTime);


        }


        if (Game.Gameplay.IsPlaying && CurrentGap > _maxGap)
        {
            Game.Gameplay.GameOver();
        }
        transform.position = Game.Field.ToCartesian(_cameraDistance, _height) + Vector3.forward * transform.position.z;
        transform.rotation = Game.Field.RotationLength(_cameraDistance);
    }

    void Awake()
    {
        Game.Gameplay.StartPlayEvent += OnStartPlay;
        Game.Gameplay.GameOverEvent += OnGameOver;
    }

    void OnGameOver()
    {

    }

    void OnStartPlay()
    {
        Game.Hero.Runner.CurrentDistance = _cameraDistance + _minGap;
        Game.Score.ResetScore();
    }

    void OnDestroy()
    {
        Game.Gameplay.StartPlayEvent -= OnStartPlay;
        Game.Gameplay.GameOverEvent -= OnGameOver;
    }


}
