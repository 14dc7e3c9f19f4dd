/// <summary>
/// Ids of the audio library's entries. AudioLibrary indexes them in a table of 24, so each value
/// stays below 24.
/// </summary>
public enum Sounds
{
    GAME_MUSIC,
    BUTTON01,
    ROCKETEXHAUST_LOOP,
    ROCKETEXPLOSION_01,
    MAGNETACTIVE_LOOP,
    SHIELDACTIVE_LOOP,
    SPEEDBOOSTACTIVE_LOOP,
    GEMPICKUP,
    COINPICKUP,
    COINMULTIPLIER
}
