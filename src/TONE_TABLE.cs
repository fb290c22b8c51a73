/// <summary>
/// The levels that VolController reads and writes through the pointer that
/// RegisterVolumeController is handed.
/// </summary>
public struct TONE_TABLE
{
    public int ucMicLevel;
    public int ucHandsetlevel;
    public int ucSpeakerLevel;
}
