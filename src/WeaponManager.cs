/*
 * Runs the weapon shop. It keeps ownership flags, the selected weapon and the cash balance in
 * PlayerPrefs, and shows or hides weapon models, lock overlays and the next button. Awake clears
 * ownership of the second and third weapons unless their purchase flags are set. Start fills the
 * price labels, and OnClickWeapon previews a weapon and selects it if owned. The Buy methods open
 * a video through Constant when it reports reward mode, otherwise deduct the price from cash or
 * fall through to pay, while getM4 and getAK grant a weapon directly and the payCallBack methods
 * add cash.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {

	/// <summary>
	/// Weapon models in shop order, where index i is weapon i+1; OnClickWeapon indexes lockButton
	/// over the same range, so lockButton needs at least as many entries.
	/// </summary>
	public GameObject[] Weapon;
	public GameObject[] lockButton;
	public Text[] cashtxt;
    public GameObject nextbutton;
	private int tempVal;

	/// <summary>
	/// Prices by slot, index 0 to 3 for weapons 1 to 4, with the first weapon free. Start walks
	/// this whole array, so cashtxt and lockButton need at least four entries.
	/// </summary>
	float[] Wprice = {0, 1000, 2000, 3000}; 

	// Use this for initialization
	void Awake () {
		// PlayerPrefs.GetInt returns 0 for a missing key, so whenever buyM4 was never written,
		// ownership of the second weapon is cleared, and the selection falls back to weapon 1
		// unless the fourth weapon is owned.
		if(PlayerPrefs.GetInt("buyM4")==0){
			PlayerPrefs.SetInt(Constant._Weapon2,0);
			if(PlayerPrefs.GetInt(Constant._Weapon4)==0){
				PlayerPrefs.SetInt(Constant._Weapon,1);
			}
		}

		if(PlayerPrefs.GetInt("buyAK")==0){
			PlayerPrefs.SetInt(Constant._Weapon3,0);
			if(PlayerPrefs.GetInt(Constant._Weapon4)==0){
				PlayerPrefs.SetInt(Constant._Weapon,1);
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
		for (int i = 0; i < Wprice.Length; i++) {
            // In reward mode, slots 1 and 2 show a fixed text label instead of a price, matching
            // the video branch in BuyWeapon2 and BuyWeapon3.
            if (Constant.GetInstance.getReward()) {
                if (i == 1 || i == 2)
                {
                    cashtxt[i].text = "免费领取";
                }
                else {
                    cashtxt[i].text = "$" + Wprice[i].ToString();
                }
				lockButton[i].SetActive(false);
			}else{
				cashtxt[i].text = "$"+Wprice[i].ToString ();
				lockButton[i].SetActive(false);
			}
			
		}
	}
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// toolId is not read, and Constant.pay is always given 0. When getOrder reports false, only a
	/// tip is shown and nothing is changed.
	/// </summary>
	public void pay(int toolId) {
        if (Constant.GetInstance.getOrder()) {
            Constant.GetInstance.pay(0);
        }
		else
		{
			Constant.GetInstance.showTip("金币不足");
		}
	}

    /// <summary>
    /// Adds 1000 to the stored cash, e.g. 500 becomes 1500; no label or lock is refreshed here.
    /// </summary>
    public void payCallBack()
    {
        float cashamt = PlayerPrefs.GetFloat(Constant._Cash);
        PlayerPrefs.SetFloat(Constant._Cash, cashamt + 1000f);
    }

    /// <summary>
    /// Same as payCallBack but adds 100, e.g. 500 becomes 600.
    /// </summary>
    public void payCallBack_yyb()
    {
        float cashamt = PlayerPrefs.GetFloat(Constant._Cash);
        PlayerPrefs.SetFloat(Constant._Cash, cashamt + 100f);
    }

    public void BuyWeapon2()
	{
		float cashamt = PlayerPrefs.GetFloat(Constant._Cash);

		float wPrice = Wprice [1];

		AudioManager.__Instance.AM_OnButtonClick ();

        // Reward mode is checked before cash, so nothing is charged even when the balance would
        // cover the price; the video is opened with slot 1.
        if (Constant.GetInstance.getReward())
        {
            Constant.GetInstance.openVideo(1);
        }
        else if (cashamt >= wPrice)
        {

            // Example: with 2500 cash, the 1000 price leaves 1500. Writing buyM4 is what stops
            // Awake from clearing this ownership on the next load, and the selected weapon is not
            // changed here.
            PlayerPrefs.SetInt(Constant._Weapon2, 1);

            cashamt -= wPrice;
            PlayerPrefs.SetFloat(Constant._Cash, cashamt);
            lockButton[1].SetActive(false);
            nextbutton.SetActive(true);
            PlayerPrefs.SetInt("buyM4", 1);

        }
        else
        {
            pay(0);
        }
	}

    /// <summary>
    /// Grants the second weapon and selects it without charging cash. It does not write buyM4, so
    /// the next Awake clears this ownership again.
    /// </summary>
    public void getM4()
    {
        PlayerPrefs.SetInt(Constant._Weapon2, 1);
        lockButton[1].SetActive(false);
        nextbutton.SetActive(true);
        PlayerPrefs.SetInt(Constant._Weapon, 2);
    }

    public void BuyWeapon3()
	{
		float cashamt = PlayerPrefs.GetFloat(Constant._Cash);

		float wPrice = Wprice [2];

		AudioManager.__Instance.AM_OnButtonClick ();

        if (Constant.GetInstance.getReward())
        {
            Constant.GetInstance.openVideo(2);
        }
        else if (cashamt >= wPrice)
        {

            PlayerPrefs.SetInt(Constant._Weapon3, 1);

            cashamt -= wPrice;
            PlayerPrefs.SetFloat(Constant._Cash, cashamt);
            lockButton[2].SetActive(false);
            nextbutton.SetActive(true);
            PlayerPrefs.SetInt("buyAK", 1);

        }
		else
		{
			pay(0);
		}
    }

    /// <summary>
    /// Same as getM4, for the third weapon; buyAK is not written either.
    /// </summary>
    public void getAK()
    {
        PlayerPrefs.SetInt(Constant._Weapon3, 1);
        lockButton[2].SetActive(false);
        nextbutton.SetActive(true);
        PlayerPrefs.SetInt(Constant._Weapon, 3);
    }

    /// <summary>
    /// Unlike the second and third weapons, this one has no reward-mode branch and no separate
    /// purchase flag, and Awake reads Weapon4 ownership directly.
    /// </summary>
    public void BuyWeapon4()
	{
		float cashamt = PlayerPrefs.GetFloat(Constant._Cash);
		
		float wPrice = Wprice [3];
		
		AudioManager.__Instance.AM_OnButtonClick ();
		
		if(cashamt >= wPrice)
		{
			
			PlayerPrefs.SetInt(Constant._Weapon4, 1);
			
			cashamt -= wPrice;
			PlayerPrefs.SetFloat(Constant._Cash, cashamt);
			lockButton[3].SetActive(false);
			nextbutton.SetActive (true);
			
		}
		else
		{
			pay(0);
		}
		
	}
	
	/// <summary>
	/// index is 1-based, 1 to 4. Every model and lock overlay is hidden first, so only the chosen
	/// weapon shows, and any other index leaves all hidden with the next button shown. An owned
	/// weapon becomes the stored selection; an unowned one hides the next button.
	/// </summary>
	public void OnClickWeapon(int index)
	{
		for (int i = 0; i < Weapon.Length; i++) {
			Weapon[i].SetActive(false);
			lockButton[i].SetActive(false);
			nextbutton.SetActive (true);
		}
		switch (index)
		{
		// This case never shows a lock overlay, even when Weapon1 is not owned.
		case 1:

			Weapon[index-1].SetActive (true);
			AudioManager.__Instance.AM_OnButtonClick ();
			if(PlayerPrefs.GetInt (Constant._Weapon1) == 1)
			{
				PlayerPrefs.SetInt(Constant._Weapon, 1);
				lockButton[index-1].SetActive(false);
				nextbutton.SetActive (true);
			}
			else{
				nextbutton.SetActive (false);
			}
			break;

		case 2:
			Weapon[index-1].SetActive (true);
			AudioManager.__Instance.AM_OnButtonClick ();
			if(PlayerPrefs.GetInt (Constant._Weapon2) == 1)
			{
				PlayerPrefs.SetInt(Constant._Weapon, 2);
				lockButton[index-1].SetActive(false);
				nextbutton.SetActive (true);
			}
			else{
				lockButton[index-1].SetActive(true);
				nextbutton.SetActive (false);
			}
			break;

		case 3:
			Weapon[index-1].SetActive (true);
			AudioManager.__Instance.AM_OnButtonClick ();
			if(PlayerPrefs.GetInt (Constant._Weapon3) == 1)
			{
				PlayerPrefs.SetInt(Constant._Weapon, 3);
				lockButton[index-1].SetActive(false);
				nextbutton.SetActive (true);
			}
			else{
				lockButton[index-1].SetActive(true);
				nextbutton.SetActive (false);
			}
			break;

		case 4:
			Weapon[index-1].SetActive (true);
			AudioManager.__Instance.AM_OnButtonClick ();
			if(PlayerPrefs.GetInt (Constant._Weapon4) == 1)
			{
				PlayerPrefs.SetInt(Constant._Weapon, 4);
				lockButton[index-1].SetActive(false);
				nextbutton.SetActive (true);
			}
			else{
				lockButton[index-1].SetActive(true);
				nextbutton.SetActive (false);
			}

			break;
		}
	}
}
