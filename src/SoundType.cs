/// <summary>
/// Sound categories for effects and music, followed by a COUNT_MAX member.
/// </summary>
public enum SoundType
{
    SFX,
    MUSIC,
    COUNT_MAX
}
