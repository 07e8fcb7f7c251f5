using UnityEngine;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class AdInit : MonoBehaviour {

		// Use this for initialization
		void Start () {
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");//UnityInAppAdのGameID
				Chartboost.showInterstitial (CBLocation.HomeScreen);
				// Needs an active object named "Admob" in the scene, or this throws and the next
				// request never runs.
				GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().RequestBanner ();
				GameObject.Find ("Admob").GetComponent<GoogleMobileAdsDemoScript> ().RequestInterstitial ();
		}
		
		// Update is called once per frame
		void Update () {
	
		}
}
