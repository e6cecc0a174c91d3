/*
 * Requests the advertising ID through a proxy; OnAdvertisingIdLoaded parses the reply and raises
 * ActionAdvertisingIdLoaded, with the object kept across scene loads.
 */
using System;
using UnityEngine;

public class GooglePlayUtils : SA_Singleton<GooglePlayUtils> {

	// --------------------------------------
	// Events
	// --------------------------------------	
	public static Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded = delegate {};

	private void Awake() {
		DontDestroyOnLoad( gameObject );
	}


	public void GetAdvertisingId() {
		
		AN_GooglePlayUtilsProxy.GetAdvertisingId();
	}
	
	private void OnAdvertisingIdLoaded(string data) {

		// The reply is "id|flag", e.g. "abc|true" yields id abc with limit tracking enabled.
		string[] storeData =  data.Split('|');
		
		string advertisingId =  storeData[0];
		bool isLimitAdTrackingEnabled = Convert.ToBoolean(storeData[1]);
		
		GP_AdvertisingIdLoadResult result;

		// An empty ID, as in "|false", yields a failed result with neither field set.
		if(advertisingId != null && advertisingId.Length > 0) {
			result = new GP_AdvertisingIdLoadResult(true); 
			result.id = advertisingId;
			result.isLimitAdTrackingEnabled = isLimitAdTrackingEnabled;
		} else {
			result = new GP_AdvertisingIdLoadResult(false); 
		}
		
		ActionAdvertisingIdLoaded(result);
	}
}
