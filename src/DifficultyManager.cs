/*
 * Loads gameplay tuning from JSON in Awake and answers difficulty questions from it using the
 * current score. The JSON comes from the assigned TextAsset; only when none is assigned, and only
 * on the Windows player or editor, it is read from Settings.json in streaming assets, and any
 * other case throws. The speed properties interpolate linearly between score breakpoints, and
 * GetRandomObstacleName makes a weighted pick among obstacles already unlocked by the score.
 * Settings must be loaded before any of these are read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    public TextAsset SettingsJson;

    public SettingsRoot Settings;

    /// <summary>
    /// Newtonsoft fills these fields by matching JSON keys to the field names, and keys absent from
    /// the JSON leave their defaults.
    /// </summary>
    [System.Serializable]
    public class SettingsRoot
    {
        public List<SpeedSettings> BirdSpeedHorizontal;

        public List<SpeedSettings> BirdSpeedVertical;

        public List<SpeedSettings> ObstacleSpeed;

        public List<SpeedSettings> CameraSpeed;

        public List<ObstaclesSettings> Obstacles;

        public float DistanceBetweenObstaclesMin;

        public float DistanceBetweenObstaclesMax;

        public float DistanceBetweenCoinsMin;

        public float DistanceBetweenCoinsMax;

        public int ScoreToNextBackgound;

        public int BirdsCost;

        public List<int> GiftTimeInMinutes;

        public List<int> GiftTimeInMinutesOld;

        public int PlaysBetweenInterstitalAd;
    }
    /// <summary>
    /// One breakpoint: the speed that applies once the score reaches Score.
    /// </summary>
    [System.Serializable]
    public class SpeedSettings
    {
        public int Score;

        public float Speed;
    }

    [System.Serializable]
    public class ObstaclesSettings
    {
        public string Name;

        /// <summary>
        /// Relative weight; weights need not add up to 1.
        /// </summary>
        public float Probability;

        /// <summary>
        /// Inclusive: the obstacle becomes available once the score equals this.
        /// </summary>
        public int MinScore;
    }

    public float BirdHorizontalSpeed { get { return GetSpeed(Settings.BirdSpeedHorizontal); } }

    public float BirdVerticalSpeed { get { return GetSpeed(Settings.BirdSpeedVertical); } }

    public float ObstacleSpeed { get { return GetSpeed(Settings.ObstacleSpeed); } }

    public float CameraSpeed { get { return GetSpeed(Settings.CameraSpeed); } }

    /// <summary>
    /// Example: breakpoints (0, 2) and (100, 4) with score 25 give index 0, a lerp factor of 0.25
    /// and a speed of 2.5.
    /// </summary>
    private float GetSpeed(List<SpeedSettings> speed)
    {
        var speedIndex = GetSpeedIndex(speed);
        // At or past the last breakpoint the speed stays flat at its value.
        if (speedIndex == speed.Count - 1)
        {
            return speed[speedIndex].Speed;
        }

        var current = speed[speedIndex];
        var next = speed[speedIndex + 1];

        // InverseLerp clamps to 0..1, so a score below the first breakpoint yields the first
        // speed.
        var lerp = Mathf.InverseLerp(current.Score, next.Score, Game.Score.Current);
        return Mathf.Lerp(current.Speed, next.Speed, lerp);
    }

    /// <summary>
    /// Returns the segment whose next breakpoint is still above the score, e.g. scores 0, 100, 300
    /// with current 150 give 1 and current 300 gives 2.
    /// </summary>
    private int GetSpeedIndex(List<SpeedSettings> speedList)
    {
        for (var i = 0; i < speedList.Count - 1; i++)
        {
            if (speedList[i + 1].Score > Game.Score.Current)
            {
                return i;
            }
        }
        return speedList.Count - 1;
    }

    /// <summary>
    /// Method Awake is called by Unity Engine
    /// </summary>
    public void Awake()
    {
        var jsonString = string.Empty;
        // An assigned TextAsset always takes precedence over the file on disk.
        if (SettingsJson == null)
        {
            if (Application.platform == RuntimePlatform.WindowsPlayer
                || Application.platform == RuntimePlatform.WindowsEditor)
            {
                var pathToFile = Application.streamingAssetsPath + "/Settings.json";
                if (File.Exists(pathToFile))
                {
                    jsonString = File.ReadAllText(pathToFile);
                }
                else
                {
                    throw new System.Exception("Settings file not specified");
                }
            }
            else
            {
                throw new System.Exception("Settings file not specified");
            }
        }
        else
        {
            jsonString = SettingsJson.text;
        }

        var rawSettings = JsonConvert.DeserializeObject<SettingsRoot>(jsonString);

        Settings = rawSettings;
    }

    public string GetRandomObstacleName()
    {
        // Example: weights A 1 and B 3 sum to 4, and a roll of 2.5 skips A, leaving 1.5, which B's
        // 3 exceeds, so B is chosen.
        var suitableObstacles = Settings.Obstacles.Where(settings => settings.MinScore <= Game.Score.Current).ToArray();
        float sumValue = 0;
        foreach (var obstacle in suitableObstacles)
        {
            sumValue += obstacle.Probability;
        }
        var probability = Random.Range(0, sumValue);
        
        for (var i = 0; i < suitableObstacles.Length; i++)
        {
            if (suitableObstacles[i].Probability > probability)
            {
                return suitableObstacles[i].Name;
            }

            probability -= suitableObstacles[i].Probability;
        }
        // Reached when the roll equals the sum, which the inclusive float Random.Range allows, or
        // through rounding.
        return suitableObstacles[suitableObstacles.Length - 1].Name;
    }
}
