// Stand-in for the Android ad plugin (an ad service), reached through AndroidJavaObject: no network.
// A requested interstitial counts as loaded at once; showing it writes one line and uses it up.
using UnityEngine;

namespace com.example.googleplayplugin
{
	public class playads
	{
		string unitId;

		public void playintads (string id) { unitId = id; }

		public bool isInterstitialLoaded () { return unitId != null; }

		public void displayInterstitial ()
		{
			Debug.Log ("Interstitial ad shown: " + unitId);
			unitId = null;
		}
	}
}
