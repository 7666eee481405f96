/*
 * Serializable inspector ranges: an integer range whose draws can reach Max, and a float range
 * that gives its length, centre and random draws, which can be kept or summed in a stored value.
 */
using System;
using UnityEngine;

[Serializable]
public class MinMaxInt
{
    public int Min;
    public int Max;

    public MinMaxInt()
    {
    }

    public int RandomInclude()
    {
        // Unity's integer Range excludes its upper bound, so Max + 1 makes Max reachable: Min 1
        // and Max 3 give 1, 2 or 3.
        return UnityEngine.Random.Range(Min, Max + 1);
    }
}

[Serializable]
public class MinMaxFloat
{
    public float Min;
    public float Max;

    private float _value;

    public MinMaxFloat()
    {
    }

    public float Length
    {
        get { return Max - Min; }
    }

    public float Center
    {
        // For Min 2 and Max 6 the length is 4 and the centre 4.
        get { return Min + Length / 2; }
    }

    public float Random()
    {
        return UnityEngine.Random.Range(Min, Max);
    }

    public float CurrentRandom { get { return _value; } }

    public float NextRandom()
    {
        _value = Random();
        return _value;
    }

    public float NextRandomCumulative()
    {
        // Adds a fresh draw to the running value, which starts at 0, so with range 1..2 two calls
        // might return 1.5 and then 3.2.
        _value += Random();
        return _value;
    }
}
