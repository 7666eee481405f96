/*
 * At start, sets the particle material's main texture; as a shared material, the change reaches
 * every renderer that uses it.
 */
using UnityEngine;

public class SetParticleSystemSprite : MonoBehaviour
{
	[SerializeField]
	public Texture2D SpriteTexture;

	private void Start()
	{
		GetComponent<ParticleSystemRenderer>().sharedMaterial.SetTexture("_MainTex", SpriteTexture);
	}
}
