/*
 * Turns on particle emission 0.1 seconds after the component starts.
 */
using System.Collections;
using UnityEngine;

public class EnableParticlesOnStart : MonoBehaviour
{
	private IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		GetComponent<ParticleSystem>().enableEmission = true;
	}
}
