using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The tutorial menu: while it is shown the score is held; a tap lets the run go on.
/// </summary>
public class Tutorial : MonoBehaviour, IPointerClickHandler
{
    public event Action OnTutorialComplete;

    private void OnEnable()
    {
        Game.Tutorial.TutorialImageShowed = true;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Game.Tutorial.NotifyTutorialImageDisappear();
        NotifyTutorialComplete();
    }

    private void NotifyTutorialComplete()
    {
        if (OnTutorialComplete != null)
        {
            OnTutorialComplete();
        }
    }
}
