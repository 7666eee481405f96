/*
 * Places a star at the right edge of the camera view at a random height, rotated -45 degrees.
 * After the delay it slides down-left by four view heights over two seconds. It is destroyed or
 * despawned after 1.1 seconds. Hide does nothing.
 */
using DorvoRa;
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class FallingStar : MonoBehaviour, IShowAndHideAnimation
{
	public IEnumerator Show(float delay, SpawnPool pool = null)
	{
		transform.localRotation = Quaternion.Euler(0f, 0f, -45f);
		float height = Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;
		transform.localPosition = new Vector3(width, Random.Range(0f, height * 2f), 850f);
		yield return new WaitForSeconds(delay);
		// Stops here if the object was destroyed during the wait.
		if (this == null)
		{
			yield break;
		}
		transform.TweenLocalPosition(new TweenSettings<Vector3>
		{
			StartValue = transform.localPosition,
			EndValue = transform.localPosition + new Vector3(-height * 4f, -height * 4f, 0f),
			Duration = 2f
		});
		H.DestroyOrDespawn(gameObject, pool, 1.1f);
	}

	public void Common()
	{
	}

	public IEnumerator Hide(float delay, SpawnPool pool, bool destroy = false)
	{
		yield break;
	}
}
