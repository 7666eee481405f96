/*
 * Emits one particle each time the elapsed time passes the current random threshold from emitTime,
 * then draws the next one. It runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RandomTimeEmit : MonoBehaviour
{
	[SerializeField]
	private MinMaxFloat emitTime = new MinMaxFloat();

	/// <summary>
	/// Only ever grows; it is never reset.
	/// </summary>
	private float _elapsedTime;

	private ParticleSystem _particles;

	private void Start()
	{
		emitTime.NextRandomCumulative();
		_particles = GetComponent<ParticleSystem>();
	}

	private void Update()
	{
		_elapsedTime += Time.deltaTime;
		if (_elapsedTime > emitTime.CurrentRandom)
		{
			_particles.Emit(1);
			emitTime.NextRandomCumulative();
		}
	}
}
