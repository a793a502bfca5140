using System;
using UnityEngine;

/// <summary>
/// The run's state. A run is the main car's: it starts on the car's first start and ends once, on
/// game over, or when the scene is loaded again and another car takes its place.
/// </summary>
public class GameStateEvents : Singleton<GameStateEvents>, IStartPlayEventHandler
{
    public event Action GameStarted;
    public event Action<GameState> GameStateChanged;
    public event Action Crashed;

    private bool _gameStarted;
    private MainCar _car;

    public GameState State { get; private set; }

    /// <summary>
    /// True from the first start of the run until its game over.
    /// </summary>
    public bool IsGameStarted
    {
        get { return _gameStarted && _car == MainCar.Instance; }
    }

    public void OnStartPlay()
    {
        if (IsGameStarted)
        {
            return;
        }

        _gameStarted = true;
        _car = MainCar.Instance;
        State = GameState.Playing;
        if (GameStateChanged != null)
            GameStateChanged(State);
        if (GameStarted != null)
            GameStarted();
    }

    /// <summary>
    /// Ends the running game; later calls in the same run do nothing. Crash handlers still see
    /// IsGameStarted, so effects that pay out on a crash do.
    /// </summary>
    public void FireGameOver(string reason)
    {
        if (!IsGameStarted)
        {
            return;
        }

        Debug.Log("Game over: " + reason);
        State = GameState.GameOver;
        if (Crashed != null)
            Crashed();
        if (GameStateChanged != null)
            GameStateChanged(State);
        _gameStarted = false;
    }
}
