/*
 * Shows the saved cash total from PlayerPrefs in a UI text and re-reads it every frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class CashCalculate : MonoBehaviour {

	public Text txt;
	float tcash;


	void Start () {
	
	}
	

	void Update () {

		tcash = PlayerPrefs.GetFloat(Constant._Cash);
		txt.text = "金币: $" + tcash.ToString();
	}
}
