/*
 * Returns the same coin prefab every time, spaced by a random distance from the difficulty's coin
 * range; the score is ignored.
 */
using UnityEngine;

public class CoinGenerator : GameObjectGenerator
{
    public GameObject CoinPrefab;

    protected override float GetNextDistance()
    {
        return UnityEngine.Random.Range(Game.Difficulty.Settings.DistanceBetweenCoinsMin, Game.Difficulty.Settings.DistanceBetweenCoinsMax);
    }

    protected override GameObject GetRandomGameObject(int score)
    {
        return CoinPrefab;
    }
}
