/*
 * Holds game-wide settings as static fields that persist across scene loads; the quiz controllers
 * read MAP_GAME_QUESTION_COUNT as questions per round.
 */
using UnityEngine;

public class Variables : MonoBehaviour
{
    public static int MAP_GAME_QUESTION_COUNT = 3;
    public static PlayerData MyPlayerData = new PlayerData();

    public static string GameMode;

    public enum TEXT_MODE
    {
        Kanji,
        Kana,
        English
    }

    public static TEXT_MODE TextMode = TEXT_MODE.Kanji;
    public static bool SoundEffectsOn = true;
    public static bool BgmOn = true;
}
