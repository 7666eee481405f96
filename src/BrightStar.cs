/*
 * Shows a twinkling star at a random spot inside the main camera's view. After the delay it fades
 * in and out, pulses its scale and spins once. It is then destroyed or returned to the pool after
 * two seconds. Hide and Common do nothing.
 */
using DorvoRa;
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class BrightStar : MonoBehaviour, IShowAndHideAnimation
{
	private SpriteRenderer _sprite;

	public IEnumerator Show(float delay, SpawnPool pool = null)
	{
		_sprite = GetComponent<SpriteRenderer>();
		// Starts invisible so nothing shows during the delay.
		_sprite.color = _sprite.color.WithAlpha(0f);
		yield return new WaitForSeconds(delay);
		// The object may have been destroyed during the wait, so stop then.
		if (this == null)
		{
			yield break;
		}
		float height = Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;
		// Random point within the visible orthographic rectangle, with z fixed at 900.
		transform.localPosition = new Vector3(Random.Range(-width, width), Random.Range(-height, height), 900f);
		_sprite.TweenAlpha(new TweenSettings<float>
		{
			EndValue = 1f,
			Duration = 1f,
			LoopType = LoopType.PingPong,
			LoopCount = 2
		});
		_sprite.transform.TweenLocalScale(new TweenSettings<Vector3>
		{
			StartValue = new Vector3(0.5f, 0.5f),
			EndValue = new Vector3(1f, 1f),
			Duration = 1f,
			LoopType = LoopType.PingPong,
			LoopCount = 2
		});
		// The two-second spin matches the despawn delay below.
		_sprite.transform.TweenLocalRotation(new TweenSettings<Vector3>
		{
			StartValue = Vector3.zero,
			EndValue = new Vector3(0f, 0f, 360f),
			Easing = Ease.InOutSine,
			Duration = 2f
		});
		H.DestroyOrDespawn(gameObject, pool, 2f);
	}

	public void Common()
	{
	}

	public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
	{
		yield break;
	}
}
