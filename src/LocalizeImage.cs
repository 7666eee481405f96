/*
 * Sets the attached Image's sprite and material once in Start from the current language's entry;
 * later language changes are not applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeImage : MonoBehaviour
{
    public LocalizedSprite Sprites;

    private Image _image;

    private void Start()
    {
        _image = GetComponent<Image>();
        UpdateSprite(Sprites);
    }

    private void UpdateSprite(LocalizedSprite newSprite)
    {
        _image.sprite = newSprite.CurrentSprite();
        _image.material = newSprite.CurrentMaterial();
    }
}
