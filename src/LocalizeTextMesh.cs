/*
 * LocalizedString holds per-language text and bold flags and returns the pair for the current
 * language. LocalizeTextMesh writes that pair into a UI Text component in Start. Calling
 * UpdateText first, even before Awake has run, replaces the localized text and keeps Start from
 * overwriting it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LocalizedString
{
    [TextArea]
    public string English;
    public bool EnglishBold;
    [TextArea]
    public string Russian;
    public bool RussianBold;
    [TextArea]
    public string French;
    public bool FrenchBold;
    [TextArea]
    public string Portuguese;
    public bool PortugueseBold;
    [TextArea]
    public string Chinese;
    public bool ChineseBold;

    public String Current
    {
        get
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
                // Any language without its own case falls back to the English text.
                default:
                    return English;
            }
        }
    }

    /// <summary>
    /// Uses the same cases as Current, so the text and its boldness always come from the same
    /// language.
    /// </summary>
    public bool IsBold
    {
        get
        {
            switch (Game.Language.CurrentLanguage())
            {
                case Language.Russian:
                    return RussianBold;
                case Language.French:
                    return FrenchBold;
                case Language.Portuguese:
                    return PortugueseBold;
                case Language.Chinese:
                    return ChineseBold;
                case Language.English:
                default:
                    return EnglishBold;
            }
        }
    }
}

[RequireComponent(typeof(Text))]
public class LocalizeTextMesh : MonoBehaviour
{
    public LocalizedString Text;

    private Text _text;

    /// <summary>
    /// Set by UpdateText so that text supplied by a caller survives the later Start.
    /// </summary>
    private bool _dontAutoUpdate;

    private void Awake()
    {
        _text = GetComponent<Text>();
    }

    private void Start()
    {
        if (!_dontAutoUpdate)
        {
            UpdateText(Text.Current, Text.IsBold);
        }
    }

    public void UpdateText(string newText, bool bold = false)
    {
        // if text mesh hasn't been initialized yet
        if (_text == null)
        {
            Awake();
        }

        _dontAutoUpdate = true;

        _text.text = newText;
        // Every call sets the style, so omitting bold resets the text to Normal.
        _text.fontStyle = bold ? FontStyle.Bold : FontStyle.Normal;
    }
}
