/*
 * Forwards requests for interstitial, video and banner ads, payments, exit and a few other calls
 * to the current Android activity, which it looks up again on every call through UnityPlayer's
 * static currentActivity field. Each public method calls a Java method by name, passes any int
 * argument unchanged, and does nothing when the activity is null. A static field exposes the
 * instance once Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class admanager : MonoBehaviour {
	/// <summary>
	/// Null until Start runs; if several of these components start, it holds the last one.
	/// </summary>
	public static admanager  admanager_obj;

	public admanager(){
	}

	public void Start(){
		admanager_obj = this;
	}


	public void openInsertAD(int num){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			jo.Call ("openInsert",num);
		}else{
			return;
		}
	}

	public void openVideoAD(int num){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			jo.Call ("openVideo",num);
		}else{
			return;
		}
	}



	public void openBannerAD(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			// setScene is sent with 1 before openBanner, and destroyBannerAD mirrors this by
			// sending 0 before destroyBanner.
			jo.Call ("setScene",1);
			jo.Call ("openBanner");
		}else{
			return;
		}
	}

	public void destroyBannerAD(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			jo.Call ("setScene",0);
			jo.Call ("destroyBanner");
		}else{
			return;
		}
	}


	public void exit(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			jo.Call ("exit");
		}else{
			return;
		}
	}


	public void pay(int toolId){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			// toolId goes to the Java pay method as is; the untyped Call returns nothing, so no
			// result comes back here.
			jo.Call ("pay",toolId);
		}else{
			return;
		}
	}

	public void setBuDanScene(int num){
		// For num 3 this logs "setBuDanScene3" before the call is forwarded.
		Debug.Log ("setBuDanScene"+num);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			jo.Call ("setBuDanScene",num);
		}else{
			return;
		}
	}

	public void addHp(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");    
		if (jo != null) {
			jo.Call ("addHp");
		}else{
			return;
		}
	}

}
