/*
 * Tracks each run's score and the best score, saved in PlayerPrefs. The score counts
 * IncrementScore calls, which obstacles make when passed. It is copied into Current in Update
 * while play is on and no tutorial image shows, and ScoreChangedEvent fires on each change. At
 * game over the score is reported, achievements are checked, and Best and IsNewBest are updated.
 */
using UnityEngine;
using System;

public class ScoreManager : MonoBehaviour
{
    #region Events
    public event Action ScoreChangedEvent;
    public event Action NewBestEvent;
    #endregion

    #region Properties
    public int Current { get; private set; }
    public int Best { get; private set; }
    public bool IsNewBest { get; private set; }
    #endregion

    private float _previousDistance;
    private float _passedDistance;
    private int _score;

    private void Awake()
    {
        Best = PlayerPrefs.GetInt("Score.Best", 0);
        Game.Gameplay.StartPlayEvent += OnStartPlay;
        Game.Gameplay.GameOverEvent += OnGameOver;
    }

    private void Update()
    {
        if (Game.Gameplay.IsPlaying && !Game.Tutorial.TutorialImageShowed)
        {
            // Per-frame changes in the hero's distance are summed only while scoring is active.
            // _previousDistance is updated every frame, so frames outside play or under the
            // tutorial image are dropped rather than added later.
            _passedDistance += Game.Hero.Runner.CurrentDistance - _previousDistance;

            // Points gained while the tutorial image is up stay in _score and reach Current once
            // it disappears.
            if (Current != _score && Game.Gameplay.IsPlaying)
            {
                Current = _score;
                NotifyScoreChanged();
            }
        }
        _previousDistance = Game.Hero.Runner.CurrentDistance;
    }

    public void IncrementScore()
    {
        _score++;
    }

    /// <summary>
    /// Each 1000 units of passed distance is worth one point, minus 2, with a floor of 0. So 3500
    /// gives 1, and 1500 gives 0.
    /// </summary>
    private int ScoreFormula()
    {
        return Mathf.Clamp((int)(_passedDistance / 1000) - 2, 0, int.MaxValue);
    }

    private void OnDestroy()
    {
        Game.Gameplay.StartPlayEvent -= OnStartPlay;
        Game.Gameplay.GameOverEvent -= OnGameOver;
    }

    private void OnStartPlay()
    {
        ResetScore();
        NotifyScoreChanged();
    }

    public void ResetScore()
    {
        _previousDistance = Game.Hero.Runner.CurrentDistance;
        _passedDistance = 0;
        _score = 0;
        // ResetScore raises no event itself. OnStartPlay raises ScoreChangedEvent right after
        // calling it.
        Current = 0;
    }

    private void OnGameOver()
    {
        Game.Social.ReportScore(Current);
        TestAchievements();

        // The comparison is strict, so matching the best score does not count as a new best.
        if (Current > Best)
        {
            Best = Current;
            IsNewBest = true;
            PlayerPrefs.SetInt("Score.Best", Best);
            NotifyNewBest();
        }
        else
            IsNewBest = false;
    }
    #region Achievements
    private void TestAchievements()
    {
        // These tiers are checked against Current, the passed-obstacle count, and add up: a score
        // of 120 submits the 20, 50 and 100 achievements.
        if (Current >= 20)
            Game.Social.SubmitAchievement(MobileId.AchievementDistance20);
        if (Current >= 50)
            Game.Social.SubmitAchievement(MobileId.AchievementDistance50);
        if (Current >= 100)
            Game.Social.SubmitAchievement(MobileId.AchievementDistance100);
        if (Current >= 150)
            Game.Social.SubmitAchievement(MobileId.AchievementDistance150);
        if (Current >= 200)
            Game.Social.SubmitAchievement(MobileId.AchievementDistance200);
    }
    #endregion

    #region Notify events
    private void NotifyScoreChanged()
    {
        if (ScoreChangedEvent != null)
            ScoreChangedEvent();
    }

    private void NotifyNewBest()
    {
        if (NewBestEvent != null)
            NewBestEvent();
    }
    #endregion

    /// <summary>
    /// Clears Best in memory only. "Score.Best" in PlayerPrefs keeps its value until the next new
    /// best overwrites it.
    /// </summary>
    public void Reset()
    {
        Best = 0;
        _passedDistance = 0;
    }
}
