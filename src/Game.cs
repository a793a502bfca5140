/// <summary>
/// Reports game over by checking whether the shared GameStateEvents instance is in the GameOver
/// state.
/// </summary>
public static class Game
{
    public static bool IsGameOver()
    {
        return GameStateEvents.Instance.State == GameState.GameOver;
    }
}
