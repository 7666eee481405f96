/*
 * Picks the UI language: TestLanguage wins unless it is System, in which case the device language
 * maps to a supported one, with English as the fallback.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour
{
    public Language TestLanguage;

    public Language CurrentLanguage()
    {
        if (TestLanguage == Language.System)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian:
                    return Language.Russian;

                case SystemLanguage.French:
                    return Language.French;

                case SystemLanguage.Portuguese:
                    return Language.Portuguese;

                // All three Chinese system values map to one Chinese language.
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    return Language.Chinese;

                default:
                    return Language.English;
            }
        }

        return TestLanguage;
    }
}
