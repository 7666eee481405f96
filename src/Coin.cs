/*
 * A pooled coin that sets itself up on the first LateUpdate after each spawn. It shows its lit
 * look, then keeps stepping forward along the field until it no longer overlaps an obstacle. When
 * the hero touches it, it adds one to money, plays a sound, animates away and despawns into the
 * "Coin" pool. OnSpawned clears the flag, so every reuse runs the setup again.
 */
using DorvoRa;
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class Coin : MonoBehaviour
{
	[SerializeField]
	private GameObject _coinWithLight;

	[SerializeField]
	private SpriteRenderer _coin;

	/// <summary>
	/// False after every spawn; while it is false, LateUpdate starts Initialize, which sets it at
	/// once, so setup runs only once per spawn.
	/// </summary>
	private bool _initialized;

	private void OnSpawned()
	{
		_initialized = false;
	}

	private IEnumerator Initialize()
	{
		_initialized = true;
		_coinWithLight.SetActive(true);
		_coin.gameObject.SetActive(false);
		GetComponent<Collider2D>().enabled = true;
		// Waits a frame after enabling the collider before the first overlap check.
		yield return null;
		// Each overlapping check moves the coin, then waits a frame and checks again until the
		// coin is clear.
		while (CheckIntersectWithObstacles())
		{
			yield return null;
		}
	}

	private void LateUpdate()
	{
		if (!_initialized)
		{
			StartCoroutine(Initialize());
		}
	}

	private bool CheckIntersectWithObstacles()
	{
		// The search radius is 1.5 times the coin's circle collider radius.
		foreach (Collider2D collider2D in Physics2D.OverlapCircleAll(transform.position, GetComponent<CircleCollider2D>().radius * 1.5f))
		{
			if (collider2D != null && collider2D.tag == "Obstacle")
			{
				Vector2 polarPosition = Game.Field.ToPolar(transform.position);
				// Adds 200 to the polar x coordinate; the original z is kept below.
				polarPosition += Vector2.right * 200f;
				transform.position = Game.Field.ToCartesian(polarPosition) + Vector3.forward * transform.position.z;
				// True means the coin moved and must be checked again.
				return true;
			}
		}
		return false;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Hero")
		{
			StartCoroutine(AnimateCollect());
			Game.Money.Current++;
			Game.Sound.PlayMoney(1f);
		}
	}

	private IEnumerator AnimateCollect()
	{
		_coinWithLight.SetActive(false);
		_coin.gameObject.SetActive(true);
		// Disabling the collider stops a second collection during the animation.
		GetComponent<Collider2D>().enabled = false;
		_coin.Tween(new TweenSettings<float>
		{
			EndValue = 1f,
			Duration = 0.3f,
			Easing = Ease.InQuad,
			OnExecute = delegate(float value)
			{
				// Fades from white to transparent black as value goes from 0 to 1.
				_coin.color = Color.Lerp(Color.white, Color.black.WithAlpha(0f), value);
			}
		});
		_coin.transform.TweenLocalScale(new TweenSettings<Vector3>
		{
			StartValue = Vector3.one * 1.3f,
			EndValue = Vector3.zero,
			Duration = 0.3f,
			Easing = Ease.InQuad
		});
		_coin.transform.TweenLocalPosition(new TweenSettings<Vector3>
		{
			StartValue = Vector3.zero,
			EndValue = Vector3.up * 200f,
			Duration = 0.3f,
			Easing = Ease.InQuad,
			AffectAxis = AffectAxis.XY
		});
		// Waits a little longer than the 0.3-second tweens so they finish before despawning.
		yield return new WaitForSeconds(0.5f);
		PoolManager.Pools["Coin"].Despawn(transform);
	}
}
