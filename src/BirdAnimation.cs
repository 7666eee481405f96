/*
 * Plays appear and death sounds and tilts the bird each frame with the hero's jump state.
 */
using UnityEngine;

public class BirdAnimation : MonoBehaviour
{
	public AudioClip AppearClip;

	public float AppearVolume;

	public AudioClip DeadClip;

	public float DeadVolume;

	public void OnAppear()
	{
		if (AppearClip != null)
		{
			// A volume of zero means unset and falls back to full volume.
			Game.Sound.PlayClip(AppearClip, (AppearVolume != 0f) ? AppearVolume : 1f);
		}
	}

	private void LateUpdate()
	{
		// Tilt swings between -32 and 32 degrees, following the cosine of the jump state.
		transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Cos(Game.Hero.Jumper.CurrentJumpState) * 32f);
	}

	public void OnDead()
	{
		if (DeadClip != null)
		{
			Game.Sound.PlayClip(DeadClip, (DeadVolume != 0f) ? DeadVolume : 1f);
		}
		else
		{
			// Without its own death clip, the shared death sound plays instead.
			Game.Sound.PlayDeath((DeadVolume != 0f) ? DeadVolume : 1f);
		}
	}
}
