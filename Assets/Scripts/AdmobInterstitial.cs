/*
 * Requests an interstitial ad from an Android Java plugin on Awake, then polls each frame and
 * shows it once it has loaded.
 */
using UnityEngine;

public class AdmobInterstitial : MonoBehaviour {

	private static AdmobInterstitial s_Controller;
	private static AndroidJavaObject jo;
	private static int iTime;

	public static string InterUnit_Id = "ca-app-pub-0000000000000000/0000000000";
	public bool bol_ = true;
	void Awake(){

		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
		jo.Call ("playintads", InterUnit_Id);
	}
	void Update(){
		if(jo.Call<bool>("isInterstitialLoaded")==true && bol_ == true){
			// Cleared before display so later frames don't show it again unless it is reset.
			bol_ = false;
			jo.Call ("displayInterstitial");
		}
	}
}
