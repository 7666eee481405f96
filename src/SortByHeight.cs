/*
 * On the first LateUpdate after each spawn, sets z from the polar height, mapping
 * MinHeight..MaxHeight onto MinLayer..MaxLayer.
 */
using UnityEngine;

public class SortByHeight : MonoBehaviour
{
	[SerializeField]
	private int MinLayer;

	[SerializeField]
	private int MaxLayer;

	[SerializeField]
	private int MinHeight;

	[SerializeField]
	private int MaxHeight;

	private bool _initilized;

	private void OnSpawned()
	{
		_initilized = false;
	}

	private void LateUpdate()
	{
		if (!_initilized)
		{
			Initilize();
		}
	}

	private void Initilize()
	{
		_initilized = true;
		float y = Game.Field.ToPolar(transform.position).y;
		// E.g. heights 0–100 onto layers 10–20: height 50 gives z 15; Mathf.Lerp clamps heights
		// outside the range.
		transform.position = new Vector3(transform.position.x, transform.position.y, Mathf.Lerp(MinLayer, MaxLayer, (y - MinHeight) / (MaxHeight - MinHeight)));
	}
}
