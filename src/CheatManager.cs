using UnityEngine;

public class CheatManager : MonoBehaviour
{
    public bool CheatsEnabled;
    public bool IsInvincible;

    private void Update()
    {
        if (CheatsEnabled)
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
                ResetCheat();           
            }
            if (Input.GetKeyDown(KeyCode.M))
            {
                MoneyCheat();
            }
            if (Input.GetKeyDown(KeyCode.I))
            {
                IsInvincible = !IsInvincible;
            }
        }
    }

    public void MoneyCheat()
    {
        if (CheatsEnabled)
        {
            // The integer Range excludes its upper bound, so this adds 0 to 99 coins.
            Game.Money.Current += Random.Range(0, 100);
        }
    }

    public void ResetCheat()
    {
        // Unlike MoneyCheat, this does not check CheatsEnabled, so any caller clears all
        // PlayerPrefs and the social state.
        PlayerPrefs.DeleteAll();
        Game.Social.Reset();   
    }
}
