using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the coins just given, plays the reward sound and removes itself.
/// </summary>
public class GoldRewardAnimation : MonoBehaviour
{
    [SerializeField]
    private Text _label;

    [SerializeField]
    private float _lifeTime = 1.5f;

    public void Show(int count)
    {
        _label.text = "+" + count;
        Game.Sound.PlayCoinReward(1f);
        Destroy(gameObject, _lifeTime);
    }
}
