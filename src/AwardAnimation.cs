/*
 * Displays a character reward popup: Show activates it, sets the character's icon and raises
 * OnShow, and OnCloseClick hides it and raises OnClose.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AwardAnimation : MonoBehaviour
{
    public Image BirdHolder;
    public ParticleSystem Particles;

    public event Action OnShow;
    public event Action OnClose;


    public void Show(CharacterShopItem character)
    {
        Game.Sound.PlayUnlockingSound(2.5f);
        gameObject.SetActive(true);
        // Emit is invoked by its name, so renaming the method stops the delayed particle burst.
        Invoke("Emit", 2.16f);
        BirdHolder.sprite = character.Icon;
        BirdHolder.SetNativeSize();

        if (OnShow != null)
            OnShow();
    }

    void Emit()
    {
        Particles.Play();
    }

    public void OnCloseClick()
    {
        gameObject.SetActive(false);
        if (OnClose != null)
            OnClose();
    }


}
