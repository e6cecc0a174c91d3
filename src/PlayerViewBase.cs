/*
 * Shared seat view for card tables. It wires the info and invite buttons, spawns a chat bubble
 * beside the seat, and fills name, money and avatar from an IPlayer. It clears the seat when the
 * player leaves. The player field set by SetData and cleared by PlayerUp is what OnInfoClick
 * reads, so clicking info on an empty seat does nothing. Awake must run before ShowChat, because
 * ShowChat drives the bubble that Awake creates, and every subclass must supply Update.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

//PlayerViewBase cho các game
public abstract class PlayerViewBase : MonoBehaviour
{
	//cần thiết cho tất cả các game
	public Button btnInfo;
	public Button btnInvite;

	//cần thiết cho tất cả các game
	public Text txtName;
	public Text txtMoney;

	//cần thiết cho tất cả các game
	public GameObject master;

	//cần thiết cho tất cả các game
	public RawImage imgAvatar;
	public RawImage imgAvatarWP;

	public GameObject isWP;
	public GameObject isElse;

	//cần thiết cho tất cả các game
	[HideInInspector]
	public IPlayer player;

	//cần thiết cho tất cả các game
	public Image imgCountDown;
	public Image counDownWP;

	//cần thiết cho tất cả các game
	private GameObject playerChat;

	// Use this for initialization
	public virtual void Awake ()
	{
		if (btnInfo != null) {
			btnInfo.onClick.AddListener (OnInfoClick);
		}
		if (btnInvite != null) {
			btnInvite.onClick.AddListener (OnInvite);
		}
		// The bubble prefab is loaded and parented to this seat once; ShowChat later looks up its
		// PlayerChatView component.
		GameObject _chatObj = Resources.Load ("UI/Chat/player_chat") as GameObject;
		playerChat = Instantiate (_chatObj);
		playerChat.transform.SetParent (this.gameObject.transform);
		// Seats anchored right of center, or centered but placed right of the middle, get the
		// bubble 135 units to their left; every other seat gets it 135 units to the right.
		if (this.gameObject.transform.rectTransform ().anchorMax.x > 0.5f || (this.gameObject.transform.rectTransform ().anchorMax.x == 0.5f && this.gameObject.transform.rectTransform ().localPosition.x > 0)) {
			playerChat.transform.localPosition = new Vector3 (-135, 0, 0);
		}
		else{
			playerChat.transform.localPosition = new Vector3 (135, 0, 0);
		}
		playerChat.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
	}

	//cần thiết cho tất cả các game
	protected virtual void Enable()
	{

	}

	//cần thiết cho tất cả các game
	protected virtual void OnInfoClick()
	{
		if (player != null) {
			Hashtable get_account_info = new Hashtable ();
			get_account_info.Add ("username",player.playerInfo.username);
			get_account_info.Add("current_username",Singleton<GameManager>.Instance.userInfo.username);
			get_account_info.Add("accesstoken",Singleton<GameManager>.Instance.userInfo.accessToken);
			// On success, the reply's data table becomes a UserInfo that is handed to the profile
			// manager before the window opens and the message is sent. A failed call or missing
			// data changes nothing.
			ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_ACCOUNT_INFO, null, (isDone, response, json)=>{
				if (isDone){
					Hashtable data = json[ServerWeb.DATA] as Hashtable;
					if (data != null){
						UserInfo info = new UserInfo(data);
						ManagerSingleton<UserProfileManager>.Instance.SetData(info);
						UIManager.Instance.openWindow("ui_player_info");
						MVC.entrance.gate.Gate.instance.sendNotification((uint)MVC.commands.CommandList.MSG_SHOW_PLAYER_INFO);
					}
				}


			}, get_account_info);

		}




	}

	private void OnInvite()
	{
		// Only in TLMN does a table bet above the lobby threshold block inviting and show a
		// message; otherwise a lobby user list is requested.
		if(Singleton<GameManager>.Instance.GAME == EGame.TLMN  && Singleton<GameManager>.Instance.betRoom > Singleton<GameManager>.Instance.checkViewItemLobby){
			UIManager.Instance.ShowMessage("Mức cược của bàn từ "+Singleton<GameManager>.Instance.checkViewItemLobby+" không thể mời!");
		}else{
			NetworkEngine.SendExtentionRequest(new GetUserLobby());
		}

	}

	public virtual void SetData(IPlayer data)
	{
		player = data;

		// Display names of three or more characters are used; shorter or null ones fall back to
		// the username. Either is cut to 16 characters plus "...", so a 20-character name shows
		// its first 16 characters and then the ellipsis.
		if (data.playerInfo.displayName != null && data.playerInfo.displayName.Length > 2) {
			if (data.playerInfo.displayName.Length > 16) {
				string name = data.playerInfo.displayName.Substring (0, 16);
				txtName.text = name + "...";
			} else {
				txtName.text = data.playerInfo.displayName;
			}
		} else {
			if (data.playerInfo.username.Length > 16) {
				string name = data.playerInfo.username.Substring (0, 16);
				txtName.text = name + "...";
			} else {
				txtName.text = data.playerInfo.username;
			}
		}

		txtMoney.text = Utility.Convert.ChipToK (data.playerInfo.money);

		if (data.playerInfo.avatar != string.Empty) {
			imgAvatar.gameObject.SetActive (true);
			if (imgAvatarWP != null) {
				imgAvatarWP.gameObject.SetActive (true);
			}
		}
		else {
			imgAvatar.gameObject.SetActive (false);
			if (imgAvatarWP != null) {
				imgAvatarWP.gameObject.SetActive (false);
			}
		}

		// avatar
		if (Singleton<GameManager>.Instance.userInfo.username == data.playerInfo.username) {
			// The local user's own seat reuses the texture already cached on GameManager and
			// downloads nothing.
			if (data.playerInfo.avatar != string.Empty && Singleton<GameManager>.Instance.userInfo.avatarTexture != null) {
				imgAvatar.texture = Singleton<GameManager>.Instance.userInfo.avatarTexture;
				if (imgAvatarWP != null) {
					imgAvatarWP.texture = Singleton<GameManager>.Instance.userInfo.avatarTexture;
				}
			}
		} else {
			if (data.playerInfo.avatar != string.Empty) {
				// The callback checks that both images still exist, because the seat can be
				// destroyed before the download finishes.
				ServerWeb.GetImageFromUrl (data.playerInfo.avatar, null, (Texture texture) => {
					if (imgAvatar != null && !imgAvatar.IsDestroyed ()) {
						imgAvatar.texture = texture;
					}
					if (imgAvatarWP != null && !imgAvatarWP.IsDestroyed()) {
						imgAvatarWP.texture = texture;
					}
				});
			}
		}
	}

	//cần thiết cho tất cả các game
	public virtual void PlayerUp() {
		// With player cleared, info clicks and the TLMN countdown ignore this seat.
		player = null;
		txtName.text = txtMoney.text = string.Empty;
		imgAvatar.gameObject.SetActive (false);
		if (master != null) {
			master.SetActive (false);
		}
	}

	public void ShowChat(string ndChat, Color _txtColor)
	{
		playerChat.GetComponent<PlayerChatView> ().ShowPlayerChat (ndChat, _txtColor);
		// Making the seat the last sibling draws it and its bubble above neighbouring seats.
		transform.SetAsLastSibling ();
	}

	// Update is called once per frame
	protected abstract void Update ();

}
