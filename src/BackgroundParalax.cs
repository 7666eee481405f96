/*
 * Scrolls this object left at Speed times the hero's current run speed, frame-rate independent.
 */
using UnityEngine;

public class BackgroundParalax : MonoBehaviour
{
	public float Speed;

	public float Width;

	private void Update()
	{
		transform.localPosition += Vector3.left * (Speed * Game.Hero.Runner.CurrentSpeed) * Time.deltaTime;
		if (transform.localPosition.x < -Width)
		{
			// Past -Width it jumps right by two widths, e.g. x = -Width - d becomes Width - d.
			transform.localPosition += Vector3.right * 2f * Width;
		}
	}
}
