/// <summary>
/// Languages the game has texts for; System follows the device language.
/// </summary>
public enum Language
{
    System,
    English,
    Russian,
    French,
    Portuguese,
    Chinese
}
