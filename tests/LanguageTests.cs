/*
 * Starts the game under a given system language and reads the menu title: Russian gets its own
 * text in bold, while Japanese, which is not supported, falls back to English text in the normal
 * style.
 */
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LanguageTests
    {
        private static Text Title() { return GameObject.Find("Title").GetComponent<Text>(); }

        [Fact]
        public void RussianShowsRussianTextInBoldWhereAsked()
        {
            World.Start(new Options { Language = SystemLanguage.Russian });
            World.Run("frames 2");
            Assert.Equal("Вокруг света", Title().text);
            Assert.Equal(FontStyle.Bold, Title().fontStyle);
        }

        [Fact]
        public void AnUnsupportedLanguageFallsBackToEnglish()
        {
            World.Start(new Options { Language = SystemLanguage.Japanese });
            World.Run("frames 2");
            Assert.Equal(Language.English, Game.Language.CurrentLanguage());
            Assert.Equal("Around the World", Title().text);
            Assert.Equal(FontStyle.Normal, Title().fontStyle);
        }
    }
}
