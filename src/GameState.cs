/// <summary>
/// GameStateEvents sets Playing when a run starts and GameOver when it ends.
/// </summary>
public enum GameState
{
    Garage,
    MainMenu,
    Playing,
    GameOver
}
