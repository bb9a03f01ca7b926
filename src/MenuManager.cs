/*
 * Drives the main menu. UI buttons set menuState, and each frame the screen for that state eases
 * toward a shared on-screen target while every other screen eases back to where it stood at Start.
 * Volume sliders write decibel values into named AudioMixer parameters, and the remaining buttons
 * quit or load the level at build index 1. Start must run before Update so that the target and
 * resting positions are captured.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class MenuManager : MonoBehaviour
{
    [SerializeField] public AudioMixer audioMixer;
    [SerializeField] public GameObject screens;
    /// <summary>
    /// Chooses which screen Update moves to targetPosition; it is set by the button methods below.
    /// </summary>
    [SerializeField] public MenuState menuState;
    private Vector3 targetPosition;
    [SerializeField] public GameObject settingsScreen;
    /// <summary>
    /// Overwritten in Start with the screen's starting position, so any value set in the Inspector
    /// is replaced.
    /// </summary>
    [SerializeField] public Vector3 settingsScreenPos;
    [SerializeField] public GameObject creditsScreen;
    [SerializeField] public Vector3 creditsScreenPos;
    [SerializeField] public GameObject mainMenuScreen;
    [SerializeField] public Vector3 mainMenuScreenPos;
    [SerializeField] public GameObject howToPlayScreen;
    [SerializeField] public Vector3 howToPlayScreenPos;
    /// <summary>
    /// Multiplies the per-frame Lerp factor. At 0.1 and a 60 fps frame of about 0.0167 s, each step
    /// covers about 0.17 percent of the remaining distance.
    /// </summary>
    [SerializeField] public float speed = 0.1f;
    /// <summary>
    /// Converts a linear slider value to decibels with 20 * log10, so 1 gives 0 dB and 0.5 gives
    /// about -6 dB.
    /// </summary>
    public void SetMasterLevel(float sliderValue)
    { audioMixer.SetFloat("Master", Mathf.Log10(sliderValue) * 20); }
    public void SetEffectsLevel(float sliderValue)
    { audioMixer.SetFloat("Effects", Mathf.Log10(sliderValue) * 20); }
    public void SetMusicLevel(float sliderValue)
    { audioMixer.SetFloat("Music", Mathf.Log10(sliderValue) * 20); }
    public void MainScreen()
    { menuState = MenuState.MainMenu; }
    public void HowToPlay()
    { menuState = MenuState.HowToPlay; }
    public void SettingsScreen()
    { menuState = MenuState.Settings; }
    public void CreditsScreen()
    { menuState = MenuState.Credits; }
    public void Quit()
    { Application.Quit(); }
    /// <summary>
    /// Loads the scene at build index 1 in the build settings.
    /// </summary>
    public void LoadMainLevel()
    { SceneManager.LoadScene(1); }

    private void Start()
    {
        menuState = MenuState.MainMenu;

        // The target is the screen-space projection of world point (0, -1, 0). The screens are
        // moved in those screen units, so they are screen-space UI.
        targetPosition = Camera.main.WorldToScreenPoint(new Vector3(0, -1, 0));
        // Resting positions are taken from the screens' current transforms, so each screen returns
        // to where it was placed in the scene.
        settingsScreenPos = settingsScreen.transform.position;
        mainMenuScreenPos = mainMenuScreen.transform.position;
        creditsScreenPos = creditsScreen.transform.position;
        howToPlayScreenPos = howToPlayScreen.transform.position;
    }

    private void Update()
    {
        // Every branch moves all four screens, so a state change sends the previous screen back
        // while the new one comes in. Lerp with a small factor eases in and never lands exactly on
        // the target.
        switch (menuState)
        {
            case MenuState.MainMenu:
                mainMenuScreen.transform.position = Vector3.Lerp(mainMenuScreen.transform.position, targetPosition, Time.deltaTime * speed);
                settingsScreen.transform.position = Vector3.Lerp(settingsScreen.transform.position, settingsScreenPos, Time.deltaTime * speed);
                creditsScreen.transform.position = Vector3.Lerp(creditsScreen.transform.position, creditsScreenPos, Time.deltaTime * speed);
                howToPlayScreen.transform.position = Vector3.Lerp(howToPlayScreen.transform.position, howToPlayScreenPos, Time.deltaTime * speed);
                break;
            case MenuState.Settings:
                mainMenuScreen.transform.position = Vector3.Lerp(mainMenuScreen.transform.position, mainMenuScreenPos, Time.deltaTime * speed);
                settingsScreen.transform.position = Vector3.Lerp(settingsScreen.transform.position, targetPosition, Time.deltaTime * speed);
                creditsScreen.transform.position = Vector3.Lerp(creditsScreen.transform.position, creditsScreenPos, Time.deltaTime * speed);
                howToPlayScreen.transform.position = Vector3.Lerp(howToPlayScreen.transform.position, howToPlayScreenPos, Time.deltaTime * speed);
                break;
            case MenuState.Credits:
                mainMenuScreen.transform.position = Vector3.Lerp(mainMenuScreen.transform.position, mainMenuScreenPos, Time.deltaTime * speed);
                settingsScreen.transform.position = Vector3.Lerp(settingsScreen.transform.position, settingsScreenPos, Time.deltaTime * speed);
                creditsScreen.transform.position = Vector3.Lerp(creditsScreen.transform.position, targetPosition, Time.deltaTime * speed);
                howToPlayScreen.transform.position = Vector3.Lerp(howToPlayScreen.transform.position, howToPlayScreenPos, Time.deltaTime * speed);
                break;
            case MenuState.HowToPlay:
                mainMenuScreen.transform.position = Vector3.Lerp(mainMenuScreen.transform.position, mainMenuScreenPos, Time.deltaTime * speed);
                settingsScreen.transform.position = Vector3.Lerp(settingsScreen.transform.position, settingsScreenPos, Time.deltaTime * speed);
                creditsScreen.transform.position = Vector3.Lerp(creditsScreen.transform.position, creditsScreenPos, Time.deltaTime * speed);
                howToPlayScreen.transform.position = Vector3.Lerp(howToPlayScreen.transform.position, targetPosition, Time.deltaTime * speed);
                break;
        }
    }
}
