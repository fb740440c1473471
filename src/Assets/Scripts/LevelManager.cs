/*
 * Handles the menu, pause, game-over and credits buttons by toggling UI objects, loading scenes by
 * build index and pausing through Time.timeScale. Start hides every assigned overlay and registers
 * the singleton. Pause and resume also switch AudioMgr's low-pass filter. The back and restart
 * buttons treat scene 0 as the menu and scene 1 as the game. RideWave calls GameOverMenu through
 * the instance when the band runs out of members.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour {

	public static LevelManager instance;

	public GameObject BacktoMenu;
	public GameObject Continue;
	public GameObject Continue2;
	public GameObject GameOverBtn;
	public GameObject Panel;
	public GameObject creditText;
	public GameObject playButton;
	public GameObject ExitButton;
	public GameObject TitleImage;
	public GameObject creditButton;
	public GameObject closeCreditButton;

	void Start () {

		if(BacktoMenu != null)
		{
			BacktoMenu.SetActive(false);
		}

		if(Continue != null)
		{
			Continue.SetActive(false);
		}

		if(Continue2 != null)
		{
			Continue2.SetActive(false);
		}

		if(GameOverBtn != null)
		{
			GameOverBtn.SetActive(false);
		}

		if(Panel != null)
		{
			Panel.SetActive(false);
		}

		if(creditText != null)
		{
			creditText.SetActive(false);

		}

		if(closeCreditButton != null)
		{
			closeCreditButton.SetActive(false);
			
		}

		if(instance == null)
		{
			instance = this;
		}
	}

	//Funzioni per i pulsanti della schermata iniziale
	public void NewGameButton(int sceneNumber)
	{
		SceneManager.LoadScene(sceneNumber);
	}

	public void ExitGameButton()
	{
		Application.Quit();
	}

	//Funzioni per i pulsanti di pausa
	public void PauseButton(){
		
		// A timeScale of 0 stops deltaTime-driven movement and the coroutine timers until it is
		// set back to 1.
		Time.timeScale = 0f;

		if(Panel != null)
		{
			Panel.SetActive(true);
		}
		// These two are not null-checked like Panel, so a scene that pauses must assign them.
		BacktoMenu.SetActive(true);
		Continue.SetActive(true);

		AudioMgr.instance.onPause();

	}

	public void ContinueButton(){
		Time.timeScale = 1f;

		if(Panel != null)
		{
			Panel.SetActive(false);
		}

		BacktoMenu.SetActive(false);
		Continue.SetActive(false);
		AudioMgr.instance.onGame();
	}

	public void BackToMenuButton(){

		// Unloads the game and loads the menu; timeScale is restored because it would otherwise
		// stay 0 in the menu.
		SceneManager.UnloadScene(1);
		SceneManager.LoadScene(0);

		Time.timeScale = 1f;
		AudioMgr.instance.onGame();
	}

	//Funzioni per i pulsanti di game over
	public void GameOverMenu(){
		Time.timeScale = 0f;
		
		Panel.SetActive(true);
		
		GameOverBtn.SetActive(true);

		// Shows RideWave.score plus one. GameObject.Find skips inactive objects, so SCORE (with a
		// Text) and Pause must be active.
		GameObject.Find("SCORE").GetComponent<Text>().text =  (RideWave.instance.score+1).ToString();
		GameObject.Find("Pause").SetActive(false);

	}
	
	public void GameOverButton()
	{
		SceneManager.UnloadScene(1);
		SceneManager.LoadScene(0);

		Time.timeScale = 1f;

		AudioMgr.instance.onGame();
	}

	public void ContinueButton2(){

		// Reloads scene 1 from scratch for a new run.
		SceneManager.LoadScene(1);
		Time.timeScale = 1f;


	}

		//Funzioni per i pulsanti di Credits
		public void CreditsButton(){
		
		// Swaps the title controls for the credits text and its close button; CloseCredits
		// reverses this.
		playButton.SetActive(false);
		creditButton.SetActive(false);
		ExitButton.SetActive(false);
		TitleImage.SetActive(false);
		creditText.SetActive(true);
		closeCreditButton.SetActive(true);
		
	}

	public void CloseCredits(){
		
		playButton.SetActive(true);
		creditButton.SetActive(true);
		TitleImage.SetActive(true);
		ExitButton.SetActive(true);
		creditText.SetActive(false);
		closeCreditButton.SetActive(false);
		
	}
}
