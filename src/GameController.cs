/*
 * Runs a level's UI and end-of-level flow. On start it resets the shared flags in Constant and
 * reports state 2 to the platform; button handlers then pause, resume, restart or load scenes.
 * OnComplete and OnFail freeze time, swap panels and report state 3; OnComplete also adds cash,
 * advances saved progress and stores the scene name that NextLevel later loads. Sound on or off is
 * kept in PlayerPrefs under "isSound", where 0 means on. The add-HP panel pauses play until cancel
 * is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {

    public GameObject mainPanel;
    public GameObject pausePanel;
    public GameObject gFailPanel;
    public GameObject gCompletePanel;
    int levelCount;
    string levelName;

    public GameObject sound_on;
    public GameObject sound_off;

    public GameObject addHpPanel;

    float Minutes;
    float Hours;
    float Seconds;
    public float totalTime = 0;


    PlayerWeapons pw;
    int tempLevelNo;
    int Slevel;

    FPSPlayer FPSPlayerComponent;


    /// <summary>
    /// Runs before Start, so the sound icons and volume match the saved setting from the first
    /// frame.
    /// </summary>
    void Awake()
    {
        setSound();

    }

    // Use this for initialization
    void Start() {
        // timeScale survives scene loads, and OnPause, OnComplete and OnFail leave it at 0, so it
        // is reset here.
        Time.timeScale = 1;
        tempLevelNo = PlayerPrefs.GetInt(Constant._LevelSelected);
        Constant.killEnemy = 0;
        Constant.gameover = false;
        Constant.gamepause = false;
        Constant.gameComeplete = false;

        // Needs a main camera with CameraControl whose playerObj carries an FPSPlayer; if any of
        // these is missing, this throws before changeState(2) is sent.
        FPSPlayerComponent = Camera.main.transform.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>();

        Constant.GetInstance.changeState(2);
    }

    // Update is called once per frame
    void Update()
    {
        // Counts down by scaled frame time, so the clock stops while timeScale is 0; nothing stops
        // it going below zero.
        totalTime -= Time.deltaTime;
        CalculateTime();
        string timestring = string.Empty;
        timestring += (int)Minutes;
        timestring += ":";
        timestring += (int)Seconds;

    }

    public void OnRestart()
    {
        Application.LoadLevel(Application.loadedLevel);
        pausePanel.SetActive(false);
        AudioManager.__Instance.AM_OnButtonClick();
    }

    public void OnResume()
    {
        Time.timeScale = 1;
        Constant.gamepause = false;
        pausePanel.SetActive(false);
        AudioManager.__Instance.AM_OnButtonClick();
    }

    public void OnPause()
    {
        // The flag check ignores repeated presses until OnResume clears it.
        if (Constant.gamepause == false)
        {
            Time.timeScale = 0;
            Constant.gamepause = true;
            pausePanel.SetActive(true);
            AudioManager.__Instance.AM_OnButtonClick();
            Constant.GetInstance.changeState(0);
        }
    }

    public void MainMenu()
    {
        Application.LoadLevel("MainMenu");
        AudioManager.__Instance.AM_OnButtonClick();
    }

    public void OnComplete()
    {
        gCompletePanel.SetActive(true);
        mainPanel.SetActive(false);
        Time.timeScale = 0;

        AudioManager.__Instance.AM_OnGameComplete();

        // Every completion pays the same 600, whatever the level.
        float val = 600;
        PlayerPrefs.SetFloat(Constant._Cash, PlayerPrefs.GetFloat(Constant._Cash) + val);

        Slevel = PlayerPrefs.GetInt(Constant._LevelSelected);
        int tempLevel = PlayerPrefs.GetInt(Constant._LevelCompleted);
        // Progress moves only when the played level is the highest completed one. Up to 9 it goes
        // up by one and the next scene is "Level" plus the new number; above 9 the next scene is
        // the main menu. Example: selected 3 and completed 3 gives completed 4 and "Level4".
        if (tempLevel == Slevel)
        {
            if (tempLevel <= 9)
            {
                tempLevel += 1;
                PlayerPrefs.SetInt(Constant._LevelCompleted, tempLevel);
                levelName = "Level" + tempLevel.ToString();
            }
            else
            {
                levelName = "MainMenu";
            }
        }
        else
        {
            // Replaying an older level leaves progress alone and points levelName at the level
            // after it.
            PlayerPrefs.SetInt(Constant._LevelSelected, Slevel);
            // Example: Slevel 2 with completed 5 gives "Level3".
            levelName = "Level" + (Slevel + 1).ToString();
        }
        Constant.GetInstance.changeState(3);
    }

    public void OnFail()
    {
        Time.timeScale = 0;
        Debug.Log("Constant Ads Call " + Constant.AdsFailCount);
        gFailPanel.SetActive(true);
        mainPanel.SetActive(false);
        AudioManager.__Instance.AM_OnGameFail();
        Constant.GetInstance.changeState(3);
    }


    /// <summary>
    /// Raises the selected level by one, then loads the stored levelName; Slevel and levelName are
    /// set in OnComplete, so this must come after it.
    /// </summary>
    public void NextLevel()
    {
        Slevel = Slevel + 1;
        PlayerPrefs.SetInt(Constant._LevelSelected, Slevel);
        AudioManager.__Instance.AM_OnButtonClick();
        Application.LoadLevel(levelName);
    }

    /// <summary>
    /// Example: totalTime 125 gives Minutes 2.083, shown as 2, and Seconds 5.
    /// </summary>
    void CalculateTime()
    {
        Minutes = totalTime / 60;
        Hours = Minutes / 60;
        // The float remainder keeps the fraction and takes the sign of totalTime, so -5 gives -5.
        Seconds = totalTime % 60;
    }

    public void setSound()
    {
        // An unset key reads as 0, so sound is on by default.
        int i = PlayerPrefs.GetInt("isSound");
        if (i == 0)
        {
            sound_on.SetActive(true);
            sound_off.SetActive(false);
            AudioListener.volume = 1;
        }
        else
        {
            sound_on.SetActive(false);
            sound_off.SetActive(true);
            AudioListener.volume = 0;
        }
    }

    /// <summary>
    /// Flips the saved setting and applies it at once, using the same 0-on, 1-off mapping as
    /// setSound.
    /// </summary>
    public void changeSound()
    {
        int i = PlayerPrefs.GetInt("isSound");
        if (i == 0)
        {
            sound_on.SetActive(false);
            sound_off.SetActive(true);
            PlayerPrefs.SetInt("isSound", 1);
            AudioListener.volume = 0;
        }
        else
        {
            sound_on.SetActive(true);
            sound_off.SetActive(false);
            PlayerPrefs.SetInt("isSound", 0);
            AudioListener.volume = 1;
        }
    }



    /// <summary>
    /// Freezes time and sets gamepause, so OnPause is ignored while the panel is open; cancel
    /// undoes both.
    /// </summary>
    public void addHp()
    {
        Time.timeScale = 0;
        Constant.gamepause = true;
        addHpPanel.SetActive(true);
    }

    public void sure()
    {
        // Asks the platform for video 3; the healing itself is done by fullHealth, not here.
        Constant.GetInstance.openVideo(3);

    }

    public void cancel()
    {
        Time.timeScale = 1;
        Constant.gamepause = false;
        addHpPanel.SetActive(false);
    }

    public void fullHealth()
    {
        // Restores 250 health; the second argument is passed as false.
        FPSPlayerComponent.HealPlayer(250f, false);
    }
}
