/*
 * Each frame copies the ground material's _TintColor onto this object's animation clip and
 * particle material, whichever of the two exists.
 */
using UnityEngine;

public class ColorToForegroundTint : MonoBehaviour
{
	private AEAnimationController _controller;

	private ParticleSystemRenderer _particlesRenderer;

	private void Start()
	{
		_controller = GetComponent<AEAnimationController>();
		_particlesRenderer = GetComponent<ParticleSystemRenderer>();
	}

	private void Update()
	{
		Color color = Game.Decoration.GroundMaterial.GetColor("_TintColor");
		// Either component may be missing, and each is updated only if it was found.
		if (_controller != null)
		{
			_controller.currentClip.anim.SetColor(color);
		}
		if (_particlesRenderer != null)
		{
			// Setting sharedMaterial changes the color for every renderer that uses that material.
			_particlesRenderer.sharedMaterial.SetColor("_TintColor", color);
		}
	}
}
