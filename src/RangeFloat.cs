/*
 * Serializable float interval giving its length, midpoint and a random value within it.
 */
using UnityEngine;


[System.Serializable]
public class RangeFloat
{
	public float Min;
	public float Max;

	public float Length { get { return this.Max - this.Min; } }
	/// <summary>
	/// Min 2, Max 6 gives Length 4 and Center 4.
	/// </summary>
	public float Center { get { return this.Min + this.Length / 2f; } }

	public float Random()
	{
		return UnityEngine.Random.Range( this.Min, this.Max );
	}
}
