using System;
using UnityEngine;
using System.Collections.Generic;

public class IPSetting : ScriptableObject 
{
	public const string VERSION_NUMBER = "1.0.0";
	private const string IPAssetPath = "Extensions/GameSettings/Resources";
	private const string IPAssetName = "IPSettingsResource";
	private const string IPAssetExtension = ".asset";
	
	
	public string coreVersion = "1.0";
	public int buildVersion = 1;
	public int codeVersion = 100;
	
	
	public PlatformEnum buidType = PlatformEnum.iplay;
	public string website = "ellero.vn";
	
	public string userBHServer = "user";
	public string passBHServer = string.Empty;
	public string secretKey = string.Empty;
	
	public int maxImageLoadSize = 512;
	public GallaryEnum galleryImageFormat = GallaryEnum.JPEG;
	/// <summary>
	/// Android GCM push notificaiotns settings
	/// </summary>
	public string senderId = "YOUR_SENDER_ID_HERE";
	
	/// <summary>
	/// The apple identifier.
	/// </summary>
	public string appleId = string.Empty;
	
	/// <summary>
	/// The public Googly API key
	/// </summary>
	public string base64EncodedPublicKey = "REPLACE_WITH_YOUR_PUBLIC_KEY";
	
	/// <summary>
	/// Using this flag you can enable or disable plugin logs.
	/// </summary>
	public bool DisablePluginLogs = false;
	
	/// <summary>
	/// The In app purchase list
	/// </summary>
	public List<GoogleProductTemplate> InAppProducts = new List<GoogleProductTemplate>();
	
	/// <summary>
	/// Using this flag you can enable or disable automatic broadcast in editor 
	/// </summary>
	public bool SendFakeEventsInEditor = true;
	
	
	
	
	//IOS platform list
	public List<IOSProductTemplate> IOSInAppProducts = new List<IOSProductTemplate>();
	public List<string> DefaultStoreProductsView = new List<string>();

	
	/// <summary>
	/// Only an exact match with the default placeholder counts as not replaced.
	/// </summary>
	public bool IsBase64KeyWasReplaced {
		get {
			if(base64EncodedPublicKey.Equals("REPLACE_WITH_YOUR_PUBLIC_KEY")){
				return false;
			} else {
				return true;
			}
		}
	} 
	
	public string CurrentVersion {
		get {
			return string.Join(".", new string[3]{coreVersion, buildVersion.ToString(), codeVersion.ToString()});
		}
	}
	
	public string GetPlatform {
		get {
			switch(Application.platform) {
			case RuntimePlatform.IPhonePlayer:
				return "IOS";
			case RuntimePlatform.Android:
				return "ANDROID";
			case RuntimePlatform.WSAPlayerX86:
			case RuntimePlatform.WSAPlayerX64:
			case RuntimePlatform.WSAPlayerARM:
			case RuntimePlatform.WP8Player:
				return "WINPHONE";
			// Every other platform, the editor included, also reports "WINPHONE".
			default:
				return "WINPHONE";
			}
		}
	}
	
	
	private static IPSetting instance = null;
	
	public static IPSetting Instance {
		get {
			if(instance == null) {
				// Loaded by name from any Resources folder and cached after the first access.
				instance = Resources.Load(IPAssetName) as IPSetting;
				if (instance == null) {
					// Without the asset, an unsaved instance holding the field defaults is used.
					instance = ScriptableObject.CreateInstance<IPSetting>();
				}
			}



			return instance;
		}
	}
	
	
	
	public int ToolbarIndex = 0;
	public bool enableVibration;
	public Texture2D pushIcon;
	public AudioClip audioPush;
	
	public float JPegCompressionRate = 0.8f;
}
