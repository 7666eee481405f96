/*
 * Serializable int interval whose random picks exclude or include Max.
 */
using UnityEngine;


[System.Serializable]
public class RangeInt
{
	public int Min;
	public int Max;

	public int Random()
	{
		return UnityEngine.Random.Range( this.Min, this.Max );
	}

	public int RandomIncludeMax()
	{
		// The int Range excludes its upper bound, so +1 lets Max be drawn.
		return UnityEngine.Random.Range( this.Min, this.Max + 1 );
	}
}
