using UnityEngine;

public enum GameState
{
	Ready,
	GameRunning,
	GameOver,
}

public class GameManager : MonoBehaviour {
	
	public static GameState currentState;
	
	void Awake()
	{
		currentState = GameState.Ready;
	}
	
	/// <summary>
	/// The start button of the game mode menu: fresh game data, the gun reset, and wave 1.
	/// </summary>
	public static void StartGame()
	{
		DataManager.Reset();
		GunManager.myGun.Reset();
		ZombieManager.Reset();
		currentState = GameState.GameRunning;
		MenuManager.EnterMenuState(MenuState.GamePlayingMenu);
		EndlessWaveManager.currentWave = 0;
		EndlessWaveManager.NextWave();
	}
	
	/// <summary>
	/// Health gone.
	/// </summary>
	public static void GameOver()
	{
		currentState = GameState.GameOver;
		MenuManager.EnterMenuState(MenuState.GameOverMenu);
		AD.ShowFullScreenAD();
	}
}
