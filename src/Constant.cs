/*
 * Holds game-wide state as static fields: PlayerPrefs key names, two ten-entry tables, kill
 * counters, and the pause, over and complete flags. It also forwards platform calls to the current
 * Android activity through JNI. Each bridge method gets the activity through getAndroidJo, calls
 * the Java method of the same name, and disposes the handle with using. The getters also keep the
 * returned value in an instance field. Callers reach the bridge through GetInstance.
 */
using System.Collections.Generic;
using UnityEngine;

public class Constant : MonoBehaviour{

	public static Constant instance;
	/// <summary>
	/// Key names for PlayerPrefs; GameController and CashCalculate read and write cash, the
	/// selected level and the completed level under these.
	/// </summary>
	public static string _Cash = "Cash";
	public static string _LevelSelected = "Selected";
	public static string _LevelCompleted = "Completed";
	public static string _Weapon1 = "UnLockW1";
	public static string _Weapon2 = "UnLockW2";
	public static string _Weapon3 = "UnLockW3";
	public static string _Weapon4 = "UnLockW4";
	public static string _Weapon = "Weapon";

	public static string __RateUs = "https://play.google.com/store/apps/details?id=com.example.game";
	public static string __MoreApp = "https://play.google.com/store/apps/dev?id=0000000000000000000";

	public static int AdsFailCount = 0;
	public static int AdsCompleteCount = 0;

	public static int _CNumber = 0;

	/// <summary>
	/// enemyArr and timeArr each have ten entries, so only indexes 0 to 9 are valid.
	/// </summary>
	public static int[] enemyArr = {5, 7, 8, 9, 11, 12, 13, 14, 15, 16};

	public static int[] timeArr = { 180, 180, 300, 300, 300, 300, 300, 250, 300, 300 };

	public static int TotalEnemy;
	public static int killEnemy = 0;
	public static int randomIncrement = 0;
	public static int moveToPosition = 0;
	public static int LevelNo = 0;
	public static bool _isCompanionActive = false;
	public static int[] randompos = new int[10];
	public static List<int> sortPos = new List<int>();

	public static bool gamepause = false;
	public static bool gameover = false;
	public static bool gameComeplete = false;

	/// <summary>
	/// Creates the shared instance on first access and returns that same one afterwards; because
	/// the static field is public, whatever is assigned to it is what this returns.
	/// </summary>
	public static Constant GetInstance{
		get{
			if (instance == null) {
				Debug.Log ("Constant instance");
				instance = new Constant ();
				}
			return instance;
		}
	}



    void Start()
    {
        
    }

    void Awake() {
     
    }


    public int nStatus;
    public bool bReward = true;
    public bool bOrder = true;
    public string sChannel = "none";



    /// <summary>
    /// Reads currentActivity from UnityPlayer and disposes the class handle at once; the caller
    /// owns the returned object and must dispose it, as every method below does with using.
    /// </summary>
    public AndroidJavaObject getAndroidJo()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jc.Dispose();
        return jo;
    }

    /// <summary>
    /// Calls a parameterless void Java method of the given name on the activity.
    /// </summary>
    public void androidJni(string name)
    {
        using (AndroidJavaObject jo = getAndroidJo()) jo.Call(name);
    }

    /// <summary>
    /// The answer is stored in nStatus before it is returned, so the field keeps the last reply;
    /// getReward, getOrder and getChannel work the same way, and the fields' initial values stand
    /// until their first call.
    /// </summary>
    public int getStatus()
    {
        using (AndroidJavaObject jo = getAndroidJo()) nStatus = jo.Call<int>("getStatus");
        return nStatus;
    }
    public bool getReward()
    {
        using (AndroidJavaObject jo = getAndroidJo()) bReward = jo.Call<bool>("getReward");
        return bReward;
    }
    public bool getOrder()
    {
        using (AndroidJavaObject jo = getAndroidJo()) bOrder = jo.Call<bool>("getOrder");
        return bOrder;
    }
    public string getChannel()
    {
        using (AndroidJavaObject jo = getAndroidJo()) sChannel = jo.Call<string>("getChannel");
        return sChannel;
    }
    public void openInsert()
    {
        androidJni("openInsert");
    }

    public void openBanner()
    {
        androidJni("openBanner");
    }

    public void destroyBanner()
    {
        androidJni("destroyBanner");
    }
    /// <summary>
    /// The integer is passed through to the Java side; GameController.sure calls this with 3.
    /// </summary>
    public void openVideo(int num)
    {
        using (AndroidJavaObject jo = getAndroidJo()) jo.Call("openVideo", num);
    }

    public void exit()
    {
        androidJni("exit");
    }


    public void pay(int num)
    {
        using (AndroidJavaObject jo = getAndroidJo()) jo.Call("pay" , num);
    }

    public void gameOver()
    {
        androidJni("gameOver");
    }

    /// <summary>
    /// GameController sends 2 on start, 0 on pause and 3 on complete or fail; MobileInput sends 0
    /// on each weapon change.
    /// </summary>
    public void changeState(int num)
    {
        Debug.Log("changeState" + num);
        using (AndroidJavaObject jo = getAndroidJo()) jo.Call("changeState", num);
    }

    public void setScene(int num)
    {
        using (AndroidJavaObject jo = getAndroidJo()) jo.Call("setScene", num);
    }

    public void moreGame()
    {
        androidJni("moreGame");
    }

    public void clickYS()
    {
        androidJni("clickYS");
    }

    public void showTip(string s)
    {
        using (AndroidJavaObject jo = getAndroidJo()) jo.Call("showTip", s);
    }


    public void addHp()
    {
        androidJni("addHp");
    }
}
