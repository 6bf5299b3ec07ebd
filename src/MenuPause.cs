/*
 * Pause screen during a run. Show sets the game state to paused, fills the score, distance and
 * coin labels, and hides the achievements button. Resume pops the menu and starts the resume
 * countdown. Main Menu asks for confirmation, then pops two menus, kills the player and ends the
 * game.
 */
using UnityEngine;
using System;

public class MenuPause : IMenu
{
	public ButtonEventHandler ResumeButton;
	public ButtonEventHandler MainMenuButton;
	public ButtonEventHandler AchievementsButton;

	public UILabel ScoreLabel;
	public UILabel DistanceLabel;
	public UILabel CoinsLabel;

	private GamePlayer m_PlayerObject;

 	void Start()
	{
		ResumeButton.onTouchUpInside += BackButtonOnClick;
		MainMenuButton.onTouchUpInside += MainMenuButtonOnClick;
		AchievementsButton.onTouchUpInside += OnAchButtonPress;

		// The player is found once at start, for MainMenuButtonOnClick to use.
		m_PlayerObject = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
	}

	void OnAchButtonPress(object sender, EventArgs e)
	{
		NMenuManager.Manager.DisplayAchievementsMenu();
	}

	public override void Show()
	{
		base.Show();

		GameData.GameState = GameState.Pause;
		
		ScoreLabel.text = GameData.ScoreThisRun.ToString("N0");
		DistanceLabel.text = GameData.DistanceThisRun.ToString("N0");
		CoinsLabel.text = GameData.CoinsCollectedOnRun.ToString("N0");

		NGUITools.SetActive(AchievementsButton.gameObject, false);

		Flurry.TrackEvent("PauseScreenShow");
	}

	private void MainMenuButtonOnClick(object sender, EventArgs e)
	{
		AVMsgBox.Show("Main Menu", "Are you sure you want to go back to the menu?", AVMsgBoxType.YES_NO, (response) => {
			if (response == AVMsgBoxResponse.YES) {
				// Pops two menus before killing the player and ending the game.
				NMenuManager.Manager.PopMenu();
				NMenuManager.Manager.PopMenu();
				m_PlayerObject.KillPlayer(true);
				NMenuManager.Manager.EndGame();
				
				Flurry.TrackEvent("PauseEndGame");
			}
		});
	}

	private void BackButtonOnClick(object sender, EventArgs e)
	{
		// Ignored while the manager reports mission animations running.
		if (NMenuManager.Manager.MissionsAnimating) {
			return;
		}

		NMenuManager.Manager.PopMenu();
		NMenuManager.Manager.SetPlayResumeCountdown();
		AudioManager.PlayMenuForward();
	}

	public override void OnBackButtonPressed()
	{
		BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		return "Pause";
	}
}
