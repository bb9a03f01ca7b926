/*
 * Handles global keys. Space toggles pause only in scene 1, and Escape quits from scene 0 or
 * returns to scene 0 from scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : Singleton<GameController>
{
    public bool paused = false;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                paused = !paused;
                if (paused)
                {
                    // At timeScale 0, Time.deltaTime is 0, so timers driven by it stop. The
                    // managers also check paused directly.
                    Time.timeScale = 0;
                }
                else
                {
                    Time.timeScale = 1;
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(SceneManager.GetActiveScene().buildIndex == 0)
            {
                Application.Quit();
            }
            else if(SceneManager.GetActiveScene().buildIndex == 1)
            {
                SceneManager.LoadScene(0);
            }
        }
    }
}
