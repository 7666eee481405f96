using UnityEngine;

public class AnimationMaterial : MonoBehaviour
{
	public Material Material;

	/// <summary>
	/// Every child sprite gets the same material instance.
	/// </summary>
	private void Start()
	{
		SpriteRenderer[] componentsInChildren = GetComponentsInChildren<SpriteRenderer>();
		foreach (SpriteRenderer spriteRenderer in componentsInChildren)
		{
			spriteRenderer.material = Material;
		}
	}
}
