/// <summary>
/// The messages posted through MessageKit.
/// </summary>
public static class MessageType {
    public const int LoggedInChanged = 0;
    public const int SoundEnabledChanged = 1;
    public const int PrepareGame = 2;
    public const int GameStateChanged = 3;
    public const int CharacterSelected = 4;
}
