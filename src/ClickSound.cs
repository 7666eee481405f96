/*
 * Plays the click sound at full volume whenever this UI element is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickSound : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        Game.Sound.PlayClick(1f);        
    }
}
