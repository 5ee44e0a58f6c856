namespace ZenvoTec.Enums
{
    /// <summary>
    /// State of the audio player; IAudioManager implementations parse it from the player's state name (Stopped, Playing, Paused).
    /// Each member has a value of its own, since names are compared and stored as text.
    /// </summary>
    public enum EPlaybackState
    {
        Stopped,
        Playing,
        Paused,
    }
}
