/// <summary>
/// Game phases; assigning Game.State posts GameStateChanged with the new value.
/// </summary>
public enum GameState {
    Menu,
    Prepared,
    Running,
    Paused,
    Killed,
}
