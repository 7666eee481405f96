/*
 * Chooses each obstacle by asking the difficulty for a category name and picking a random prefab
 * from that category's array. The spacing is drawn from the difficulty's obstacle distance range.
 */
using PathologicalGames;
using UnityEngine;

public class ObstacleGenerator : GameObjectGenerator
{
    public GameObject[] Spikes;
    public GameObject[] Floating;
    public GameObject[] Vertical;
    public GameObject[] Horizontal;
    public GameObject[] Diagonal;

    protected override float GetNextDistance()
    {
        return UnityEngine.Random.Range(Game.Difficulty.Settings.DistanceBetweenObstaclesMin,Game.Difficulty.Settings.DistanceBetweenObstaclesMax);        
    }

    protected override GameObject GetRandomGameObject(int score)
    {
        switch (Game.Difficulty.GetRandomObstacleName())
        {
            case "Spike":
                return Spikes.GetRandomElement();                
            case "Floating":
                return Floating.GetRandomElement();                
            case "Vertical":
                return Vertical.GetRandomElement();                
            case "Horizontal":
                return Horizontal.GetRandomElement();                
            // Any name not matched above, including unknown ones, falls back to a diagonal
            // obstacle.
            default:
                return Diagonal.GetRandomElement();                
        }
    }
}
