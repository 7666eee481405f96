/*
 * Holds a sprite and a material for each language and returns the pair for Game.Language's current
 * language, with English as the fallback for any other value.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalizedSprite
{
    public Sprite English;
    public Material EnglishMaterial;
    public Sprite Russian;
    public Material RussianMaterial;
    public Sprite French;
    public Material FrenchMaterial;
    public Sprite Portuguese;
    public Material PortugueseMaterial;
    public Sprite Chinese;
    public Material ChineseMaterial;

    /// <summary>
    /// Returns whatever the inspector field holds for the language, null included.
    /// </summary>
    public Sprite CurrentSprite()
    {
        switch (Game.Language.CurrentLanguage())
        {
            case Language.Russian:
                return Russian;
            case Language.French:
                return French;
            case Language.Portuguese:
                return Portuguese;
            case Language.Chinese:
                return Chinese;
            case Language.English:
            default:
                return English;
        }
    }

    /// <summary>
    /// Uses the same case list as CurrentSprite, so a language's sprite and material are chosen
    /// together.
    /// </summary>
    public Material CurrentMaterial()
    {
        switch (Game.Language.CurrentLanguage())
        {
            case Language.Russian:
                return RussianMaterial;
            case Language.French:
                return FrenchMaterial;
            case Language.Portuguese:
                return PortugueseMaterial;
            case Language.Chinese:
                return ChineseMaterial;
            case Language.English:
            default:
                return EnglishMaterial;
        }
    }
}
