/*
 * Shows the local user's name, money, xu, level, VIP and avatar from GameManager. It keeps the
 * avatar current by listening for avatar-change events from Awake until OnDestroy. In the hall and
 * lobby scenes it makes itself clickable so that a click opens the profile window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserInfoView : MonoBehaviour
{
	public Text txtName;
	public Text txtMoney;
	public Text txtLevel;
	public Text txtTotalWin;
	public Text txtTotalLost;
	public Text txtTotalFire;
	public Text txtQuit;

	public Text txtVip;
	public Text txtXu;

	public RawImage imgAvatar;

	public GameObject avtWinphone;
	public GameObject avtElse;

	void Awake()
	{
		Utility.Utility.ChangeFrontInObject (gameObject);
		// The handler is subscribed here and removed in OnDestroy, so the event no longer reaches
		// this view once it is destroyed.
		ManagerSingleton<EventDispatcher>.Instance.EvtAvatarChange += OnAvatarChange;
		if(GameManager.CurrentScene == ESceneName.Hall || GameManager.CurrentScene == ESceneName.Lobby) {
			// Adding the Button in Awake lets Start, which runs later, attach the profile-opening
			// listener.
			if(GetComponent<Button>() == null) {
				gameObject.AddComponent<Button>();
			}
		}
		avtWinphone.SetActive (false);
		avtElse.SetActive (true);

	}

	void OnDestroy()
	{
		ManagerSingleton<EventDispatcher>.Instance.EvtAvatarChange -= OnAvatarChange;
	}

	void OnAvatarChange(Texture obj)
	{
		imgAvatar.texture = obj;
	}

	// Use this for initialization
	void Start()
	{
		// A full name that is empty or only whitespace falls back to the username.
		if (Singleton<GameManager>.Instance.userInfo.fullName.Trim () == string.Empty) {
			txtName.text = Singleton<GameManager>.Instance.userInfo.username;
		} else {
			txtName.text = Singleton<GameManager>.Instance.userInfo.fullName;
		}
		txtMoney.text = Utility.Convert.Chip(Singleton<GameManager>.Instance.userInfo.money);
		txtXu.text = Utility.Convert.Chip (Singleton<GameManager>.Instance.userInfo.xu);
		txtLevel.text = Singleton<GameManager>.Instance.userInfo.level.ToString();
		if(txtVip != null) {
			txtVip.text = Singleton<GameManager>.Instance.userInfo.vip.ToString();
		}
		// With no cached texture and a non-empty avatar URL, the image is downloaded with a
		// default file name passed along. A cached texture is used directly on both the main and
		// the alternative avatar images.
		if (Singleton<GameManager>.Instance.userInfo.avatarTexture == null && Singleton<GameManager>.Instance.userInfo.avatar != string.Empty){
			ServerWeb.GetImageFromUrl(Singleton<GameManager>.Instance.userInfo.avatar, "AvatarDefault.png", texture=>{
				if (imgAvatar != null){
					imgAvatar.gameObject.SetActive(true);
					imgAvatar.texture = texture;
					avtWinphone.transform.FindChild("RawImg").GetComponent<RawImage>().texture = texture;
				}
			});
		}
		else if (Singleton<GameManager>.Instance.userInfo.avatarTexture != null) {
			imgAvatar.gameObject.SetActive (true);
			imgAvatar.texture = Singleton<GameManager>.Instance.userInfo.avatarTexture;
			avtWinphone.transform.FindChild ("RawImg").GetComponent<RawImage> ().texture = Singleton<GameManager>.Instance.userInfo.avatarTexture;
		}
		
		if(GetComponent<Button>() != null) {
			GetComponent<Button>().onClick.AddListener(()=>{
				UIManager.Instance.openWindow("ui_profile");
			});
		}
	}

	public void RequestData()
	{
	}

}
