/*
 * Shows one menu panel at a time and tracks which menu is active. Awake copies the
 * inspector-assigned panels into static fields so the static EnterMenuState can reach them. Each
 * change hides every showing panel, saves the previous state in lastState and shows the requested
 * panel. In the scene named "Game", the first menu depends on whether license agreement has been
 * stored in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// Each value maps to one panel in EnterMenuState.
/// </summary>
public enum MenuState
{
	MainMenu,
	GameModeMenu,
	GamePlayingMenu,
	PauseMenu,
	GameOverMenu,
	SettingsMenu,
	WeaponMenu,
	StoreMenu,
	MoreCoinsMenu,
	FreeCoinsMenu,
	WelcomMenu,
}

public class MenuManager : MonoBehaviour {
	
	public PanelControl mainMenu;
	public PanelControl gameModeMenu;
	public PanelControl settingsMenu;
	public PanelControl pauseMenu;
	public PanelControl playingMenu;
	public PanelControl gameOverMenu;
	public PanelControl weaponMenu;
	public PanelControl storeMenu;
	public PanelControl moreCoinsMenu;
	public PanelControl freeCoinsMenu;
	public PanelControl welcomeMenu;
	
	/// <summary>
	/// Static mirrors of the fields above, filled in Awake. They stay null until a MenuManager has
	/// woken, and a later instance overwrites them.
	/// </summary>
	private static PanelControl _mainMenu;
	private static PanelControl _gameModeMenu;
	private static PanelControl _settingsMenu;
	private static PanelControl _pauseMenu;
	private static PanelControl _playingMenu;
	private static PanelControl _gameOverMenu;
	private static PanelControl _weaponMenu;
	private static PanelControl _storeMenu;
	private static PanelControl _moreCoinsMenu;
	private static PanelControl _freeCoinsMenu;
	private static PanelControl _welcomeMenu;

	
	/// <summary>
	/// currentState changes only inside EnterMenuState, and lastState keeps its value from just
	/// before the latest change.
	/// </summary>
	public static MenuState currentState ;
	public static MenuState lastState ;
	
	void Awake()
	{
		_mainMenu = mainMenu;
		_gameModeMenu = gameModeMenu;
		_settingsMenu = settingsMenu;
		_pauseMenu = pauseMenu;
		_playingMenu = playingMenu;
		_gameOverMenu = gameOverMenu;
		_weaponMenu = weaponMenu;
		_storeMenu = storeMenu;
		_moreCoinsMenu = moreCoinsMenu;
		_freeCoinsMenu = freeCoinsMenu;
		_welcomeMenu = welcomeMenu;	
		
		if (Application.loadedLevelName == "Game")
		{
			// The key reads as 0 when it was never set, so a first run shows the welcome menu.
			// Once AgreeLicense stores 1, the main menu opens directly.
			int agree = PlayerPrefs.GetInt("AgreeLicense", 0);
			if (agree == 0)
			{
				EnterMenuState(MenuState.WelcomMenu);
			}
			else
			{
				EnterMenuState(MenuState.MainMenu);
			}
			
		}
	}
	
	public static void EnterMenuState(MenuState state)
	{
		// Hiding everything first keeps at most one panel visible.
		HideAllPanel();
		// This is recorded before the switch, so lastState is the menu being left: going from
		// MainMenu to SettingsMenu leaves lastState as MainMenu.
		lastState = currentState;
		
		switch (state) 
		{
			case MenuState.GameModeMenu:
				currentState = MenuState.GameModeMenu ;
				_gameModeMenu.Show();				
				break;	
			
			case MenuState.GamePlayingMenu:
				currentState = MenuState.GamePlayingMenu ;
				_playingMenu.Show();
				break;
			
			case MenuState.MainMenu:
				currentState = MenuState.MainMenu ;
				_mainMenu.Show();
				break;
			
			case MenuState.PauseMenu:
				currentState = MenuState.PauseMenu ;
				_pauseMenu.Show();
				break;
			
			case MenuState.GameOverMenu:
				currentState = MenuState.GameOverMenu ;
				_gameOverMenu.Show();
				break;
			
			case MenuState.SettingsMenu:
				currentState = MenuState.SettingsMenu ;
				_settingsMenu.Show();
				break;
			
			case MenuState.WeaponMenu:
				currentState = MenuState.WeaponMenu ;
				_weaponMenu.Show();	
				break;
			
			case MenuState.StoreMenu:
				currentState = MenuState.StoreMenu ;
				_storeMenu.Show();	
				break;
			
			case MenuState.MoreCoinsMenu:
				currentState = MenuState.MoreCoinsMenu ;
				_moreCoinsMenu.Show();
				break;
			
			case MenuState.FreeCoinsMenu:
				currentState = MenuState.FreeCoinsMenu ;
				_freeCoinsMenu.Show();	
				break;
			
			case MenuState.WelcomMenu:
				currentState = MenuState.WelcomMenu ;
				_welcomeMenu.Show();
				break;

				
			default:
				break;
		}
		print("Enter Menu State ---- " + state);
	}
	
	/// <summary>
	/// The welcome menu's agree button: the player agrees to the license, once for good.
	/// </summary>
	public static void AgreeLicense()
	{
		PlayerPrefs.SetInt("AgreeLicense", 1);
		EnterMenuState(MenuState.MainMenu);
	}
	
	static void HideAllPanel()
	{
		// The bool check skips panels that were never assigned, and Showed limits hiding to panels
		// that are visible.
		if (_mainMenu && _mainMenu.Showed)
		{
			_mainMenu.Hide();
		}
		
		if (_gameModeMenu && _gameModeMenu.Showed)
		{
			_gameModeMenu.Hide();
		}
		
		if (_settingsMenu && _settingsMenu.Showed)
		{
			_settingsMenu.Hide();
		}
		
		if (_pauseMenu && _pauseMenu.Showed)
		{
			_pauseMenu.Hide();
		}
		
		if (_gameOverMenu && _gameOverMenu.Showed)
		{
			_gameOverMenu.Hide();
		}
		
		if (_playingMenu && _playingMenu.Showed)
		{
			_playingMenu.Hide();
		}

		if (_weaponMenu && _weaponMenu.Showed)
		{
			_weaponMenu.Hide();
		}
		
		if (_storeMenu && _storeMenu.Showed)
		{
			_storeMenu.Hide();
		}
		
		if (_moreCoinsMenu && _moreCoinsMenu.Showed)
		{
			_moreCoinsMenu.Hide();
		}
		
		if (_freeCoinsMenu && _freeCoinsMenu.Showed)
		{
			_freeCoinsMenu.Hide();
		}
		
		if (_welcomeMenu && _welcomeMenu.Showed)
		{
			_welcomeMenu.Hide();
		}
	}

}
