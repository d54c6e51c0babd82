/*
 * Drives the main menu by switching between the main, weapon, level and loading panels, toggling
 * sound and seeding default save values in PlayerPrefs. Panel changes play the click sound, and
 * most also pass a state number to Constant.changeState. Awake applies the stored sound setting
 * and shows channel-dependent buttons from Constant.getChannel, Start writes any missing save
 * keys, and the other public methods are button handlers.
 */
using UnityEngine;

public class mmManager : MonoBehaviour {

	public GameObject mPanel;
	public GameObject wPanel;
	public GameObject lPanel;
	public GameObject Loading;
	public GameObject exitPanel;
	
	public GameObject sound_on;
	public GameObject sound_off;
	
	/// <summary>
	/// Stored sound flag: 0 means on and 1 means off; a missing key reads as 0, so sound starts on.
	/// </summary>
	public int isSound;
	public GameObject ad_btn;

    public GameObject kf;
    public GameObject moreBtn;
    public GameObject ys;


    // Use this for initialization
    void Awake () {
		isSound = PlayerPrefs.GetInt ("isSound");
		if (isSound == 0) {
           sound_on.SetActive(true);
           sound_off.SetActive(false);
           AudioListener.volume = 1;
        } else {
           sound_on.SetActive(false);
           sound_off.SetActive(true);
           AudioListener.volume = 0;
        }


        Constant.GetInstance.changeState(1);
        // The GameObject truth test lets a scene leave kf, ys or moreBtn unassigned without an
        // error.
        if (kf)
        {
            // kf and ys are hidden only when the channel is exactly "none", while moreBtn is shown
            // only for one specific channel string.
            kf.SetActive(Constant.GetInstance.getChannel()=="none"?false:true);
        }

        if (ys)
        {
            ys.SetActive(Constant.GetInstance.getChannel() == "none" ? false : true);
        }

        if (moreBtn)
        {
            moreBtn.SetActive(Constant.GetInstance.getChannel() == "oppo" ? true : false);
        }

    }

    public void clickYS()
    {
        Constant.GetInstance.clickYS();
    }

    public void moreGame()
    {
        Constant.GetInstance.moreGame();
    }

    public void exit()
    {
        Constant.GetInstance.exit();
    }

    // Use this for initialization
    void Start () {
        // Resets the time scale to 1, so the menu runs at normal speed even if it was left at
        // another value.
        Time.timeScale = 1;
		// Each key is written only when absent, so existing progress is kept. A new save starts
		// with 500 cash, level 1, weapon 1 owned and selected, and the other three weapons locked.
		if (!PlayerPrefs.HasKey (Constant._Cash)) {
			PlayerPrefs.SetFloat(Constant._Cash, 500f);		
		}
		if (!PlayerPrefs.HasKey (Constant._LevelSelected)) {
			PlayerPrefs.SetInt(Constant._LevelSelected, 1);		
		}
		if (!PlayerPrefs.HasKey (Constant._LevelCompleted)) {
			PlayerPrefs.SetInt(Constant._LevelCompleted, 1);		
		}
		if (!PlayerPrefs.HasKey (Constant._Weapon)) {
			PlayerPrefs.SetInt(Constant._Weapon, 1);		
		}
		if (!PlayerPrefs.HasKey (Constant._Weapon1)) {
			PlayerPrefs.SetInt(Constant._Weapon1, 1);		
		}
		if (!PlayerPrefs.HasKey (Constant._Weapon2)) {
			PlayerPrefs.SetInt(Constant._Weapon2, 0);		
		}
		if (!PlayerPrefs.HasKey (Constant._Weapon3)) {
			PlayerPrefs.SetInt(Constant._Weapon3, 0);		
		}
		if (!PlayerPrefs.HasKey (Constant._Weapon4)) {
			PlayerPrefs.SetInt(Constant._Weapon4, 0);		
		}
	}
	// Update is called once per frame
	void Update () {
		// Pressing Delete wipes every PlayerPrefs key, cash and ownership included, and defaults
		// are written again only the next time Start runs.
		if (Input.GetKeyDown (KeyCode.Delete)) {
			PlayerPrefs.DeleteAll();
		}
	}
	
	public void Yes(){
		AudioManager.__Instance.AM_OnButtonClick ();
		Application.Quit();
	}

	public void No(){
		AudioManager.__Instance.AM_OnButtonClick ();
		exitPanel.SetActive (false);
	}

	/// <summary>
	/// Panels go main, weapon, level, then loading, and each Back method undoes one step and sends
	/// the matching state number again.
	/// </summary>
	public void Play(){
		AudioManager.__Instance.AM_OnButtonClick ();
		wPanel.SetActive (true);
		mPanel.SetActive (false);
        Constant.GetInstance.changeState(4);
    }
	
	public void MoreFun(){
		AudioManager.__Instance.AM_OnButtonClick ();
		Application.OpenURL(Constant.__MoreApp);
	}
	
	public void RateUs(){
		AudioManager.__Instance.AM_OnButtonClick ();
		Application.OpenURL (Constant.__RateUs);
	}
	
	public void MoveLevelPanel(){
		AudioManager.__Instance.AM_OnButtonClick ();
		wPanel.SetActive (false);
		lPanel.SetActive (true);
		// The ad button stays hidden while the level panel is open and comes back in
		// BackWeaponPanel.
		ad_btn.SetActive (false);
        Constant.GetInstance.changeState(5);
    }
	
	public void MoveLoadingPanel(){
		AudioManager.__Instance.AM_OnButtonClick ();
		lPanel.SetActive (false);
		Loading.SetActive (true);
	}

	public void BackMainMenu(){
		AudioManager.__Instance.AM_OnButtonClick ();
		wPanel.SetActive (false);
		mPanel.SetActive (true);
        Constant.GetInstance.changeState(1);
    }

	public void BackWeaponPanel(){
		AudioManager.__Instance.AM_OnButtonClick ();
		wPanel.SetActive (true);
		lPanel.SetActive (false);
		ad_btn.SetActive (true);
        Constant.GetInstance.changeState(4);
    }
	
	/// <summary>
	/// Flips the stored flag and the volume together, e.g. 0 becomes 1 with volume 0, and swaps the
	/// two icons.
	/// </summary>
	public void setSound(){
		isSound = PlayerPrefs.GetInt ("isSound");
		if (isSound == 0) {
			sound_on.SetActive(false);
			sound_off.SetActive(true);
			PlayerPrefs.SetInt("isSound",1); 
			AudioListener.volume = 0;
		} else {
			sound_on.SetActive(true);
			sound_off.SetActive(false);
			PlayerPrefs.SetInt("isSound",0);
			AudioListener.volume = 1;
		}
	}

    /// <summary>
    /// Adds 1000 to the stored cash, the same as WeaponManager.payCallBack.
    /// </summary>
    public void payCallBack()
    {
        float cashamt = PlayerPrefs.GetFloat(Constant._Cash);
        PlayerPrefs.SetFloat(Constant._Cash, cashamt + 1000f);
    }
}
