/*
 * Raises a bubble from below the surface near the camera. It grows from 0.36 to full scale while
 * rising _occurrenceDepth in polar coordinates. It then plays its particles, hides its sprite and
 * is destroyed or despawned two seconds later. The delay argument is not used.
 */
using PathologicalGames;
using DorvoRa;
using System.Collections;
using UnityEngine;

public class LavaBubble : MonoBehaviour, IShowAndHideAnimation
{
	[SerializeField]
	private float _occurrenceDepth;

	[SerializeField]
	private float _appearDuration;

	[SerializeField]
	private ParticleSystem _particles;

	[SerializeField]
	private SpriteRenderer _renderer;

	[SerializeField]
	private float _visibleArea;

	public IEnumerator Show(float delay, SpawnPool pool = null)
	{
		_renderer.enabled = true;
		// Random polar x within ±_visibleArea of the camera, with polar y at zero.
		Vector2 startPosition = new Vector2(Game.Field.CameraPosition + Random.Range(-_visibleArea, _visibleArea), 0f);
		Vector2 endPosition = startPosition - Vector2.up * _occurrenceDepth;
		// Keeps the z scale, since the scale tween affects only XY.
		Vector3 startScale = new Vector3(0.36f, 0.36f, transform.localScale.z);
		transform.rotation = Game.Field.RotationLength(startPosition.x);
		transform.TweenLocalScale(new TweenSettings<Vector3>
		{
			StartValue = startScale,
			EndValue = Vector3.one,
			Duration = _appearDuration,
			AffectAxis = AffectAxis.XY
		});
		// Starts at the deeper point and ends at the surface point.
		transform.TweenPolarPosition(new TweenSettings<Vector2>
		{
			StartValue = endPosition,
			EndValue = startPosition,
			Duration = _appearDuration,
			OnComplete = delegate
			{
				_particles.Play();
				_renderer.enabled = false;
				H.DestroyOrDespawn(gameObject, pool, 2f);
			}
		});
		yield break;
	}

	public void Common()
	{
	}

	public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
	{
		yield break;
	}
}
