using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenu : MonoBehaviour
{

	/// <summary>
	/// Static, so other scripts can read the pause state without a reference to this menu.
	/// </summary>
	public static bool GameIsPaused = false;
	public GameObject pauseMenuUI;

        // Update is called once per frame
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GameIsPaused)
			{
				Resume();
			}
			else 
			{
				Pause();
			}
		}
	}

	public void Resume()
	{
		pauseMenuUI.SetActive(false);
		// Restores normal time, or everything driven by time stays frozen after the menu closes.
		Time.timeScale = 1f;
		GameIsPaused = false;
	}

	void Pause()
	{
		pauseMenuUI.SetActive(true);
		// A time scale of zero stops time-scaled motion and WaitForSeconds, but Update still runs,
		// so Escape keeps working.
		Time.timeScale = 0f;
		GameIsPaused = true;
	}

	public void LoadMenu()
	{
		// Reset before loading, because the time scale and the static pause flag carry over into the next scene.
		Time.timeScale = 1f;
		GameIsPaused = false;
		SceneManager.LoadScene("StartMenu");
	}

    public void QuitGame()
	{
		Debug.Log("Quitting Game...");
		Application.Quit();
	}
}
