/*
 * PlayGame loads a scene by name, which must be in the build settings; QuitGame exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinMenu : MonoBehaviour
{


    public void PlayGame()
    {
        SceneManager.LoadScene("HallwayCutsceneScene");

    }

   public void QuitGame()
    {
        Debug.Log("Quit");


        Application.Quit();
    }

}
