/*
 * Assigns the one Material to every child sprite renderer, once, at start.
 */
using UnityEngine;

public class AnimationMaterial : MonoBehaviour
{
	public Material Material;

	private void Start()
	{
		foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
		{
			spriteRenderer.material = Material;
		}
	}
}
