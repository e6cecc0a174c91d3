/*
 * Seat view for TLMN and its subclasses, adding a turn countdown ring, result banners and icons, a
 * money-change popup, a bet display and a row of card images. StartCountDown sets the total and
 * remaining time, Update drains the remaining time each frame while the seated player is in turn,
 * and StopCountDown or ShowWin ends it. Most methods switch on and recolor objects assigned in the
 * inspector, so those references must be set for any method that uses them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class PlayerViewTLMN : PlayerViewBase
{

	/// <summary>
	/// Full length of the current countdown; Update divides the remaining time by it to get the
	/// ring fill.
	/// </summary>
	public float timeCountDown;
	public float currentCdTime;

	public float posyLblResult;

	public Text LblCountdown;

	public  Text lblMoneyExchange;
	public Text lblResult;

	public Image imgCardBlack;


	public Transform PotFinish;

	public GameObject objBaoSam;
	public GameObject objOneCard;
	public GameObject objChanSam;
	public GameObject objDenLang;
	public GameObject objDenTrang;
	public GameObject objMauThau;
	public GameObject objBinhLung;
	public GameObject objSapHam;
	public GameObject objAddMoney;
	public GameObject objSubMoney;
	public GameObject imgHoa;
	public GameObject objXepXong;
	public GameObject portCard;

	public Image[] iconResult;

	public CardTexture[] playerCard;
	public Image imgBet;
	public Image imgResult;
	public Image imgDealer;

	public Image imgTextResult;
	public Sprite iconXu;
	public Sprite iconIp;
    public GameObject resultFinish;

	public Sprite[] sprTextResult;

	public bool isDisableAction;

	public GameObject efectWin;

	public Image imgFinishMoney;

	public Image imgMyFinish;

	public Image imgBorderWin;



	private Color colorBackground;



	/// <summary>
	/// A win shows a red banner and a loss a purple one, each with its own label text.
	/// </summary>
	public void SetEfectFinishMy(bool isWin){

		imgMyFinish.gameObject.SetActive (true);

		if (isWin) {


			ColorUtility.TryParseHtmlString ("#FF0000", out colorBackground);
			imgMyFinish.GetComponent<Image> ().color = colorBackground;

			imgMyFinish.GetComponentInChildren<Text> ().text = "Thắng";
		}
		else{

			ColorUtility.TryParseHtmlString ("#7D26CD", out colorBackground);
			imgMyFinish.GetComponent<Image> ().color = colorBackground;
			imgMyFinish.GetComponentInChildren<Text> ().text = "Thua";
		}





	}




	public void SetShowEfectFinish(long _money){

		imgFinishMoney.gameObject.SetActive (true);

		ColorUtility.TryParseHtmlString ("#00FF00", out colorBackground);
		imgFinishMoney.GetComponent<Image> ().color = colorBackground;
	
		imgFinishMoney.GetComponentInChildren<Text> ().text = Utility.Convert.Chip (_money);
	

	}





	/// <summary>
	/// Hiding resets every card to white, 0.3 scale and face down before deactivating it, and also
	/// hides the result banner. Showing only reactivates the cards in whatever state they were
	/// left.
	/// </summary>
	public void EnablePlayerCard(bool value)
	{

		Color _colorBackground;

		ColorUtility.TryParseHtmlString ("#FFFFFF", out _colorBackground);



		foreach(CardTexture cardTxt in playerCard)
		{

			if(!value)
			{
				
				cardTxt.backgroundCard.GetComponent<Image>().color = _colorBackground;
				cardTxt.gameObject.transform.localScale = new Vector3 (0.3f, 0.3f, 0.3f);
				cardTxt.SetCardBlack();
			}


			cardTxt.gameObject.SetActive(value);

		}

		if (!value) {
			imgResult.gameObject.SetActive (value);
		}
	

	}

	/// <summary>
	/// cardValue needs at least one byte per card image, in the same order as playerCard.
	/// </summary>
	public void SetCardPoker(byte[] cardValue)
	{
		for(int i=0; i< playerCard.Length; i++)
		{
			playerCard[i].SetCard(cardValue[i]);
		}
	}

	public void ShowTextResultPoker(byte value)
	{
		imgTextResult.gameObject.SetActive(true);
		// value indexes sprTextResult directly, so it must fall inside that array. Value 9 also
		// shows the win border and uses a fixed 110 by 45 size instead of the sprite's native
		// size.
		imgTextResult.sprite = sprTextResult[value];
		if(value == 9){ //thắng rùa
			imgBorderWin.gameObject.SetActive(true);
			imgTextResult.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(110, 45);
		} else {
			imgTextResult.SetNativeSize();
		}
	}

	/// <summary>
	/// _color is any HTML color string ColorUtility accepts; _showAction is only stored in
	/// isDisableAction.
	/// </summary>
	public void ShowStatePoker(string _text, string _color, bool _showAction = false)
	{
		Color _colorKQ;
		ColorUtility.TryParseHtmlString(_color, out _colorKQ);

		imgResult.gameObject.SetActive(true);

		imgResult.GetComponentInChildren<Text> ().text = _text;

		imgResult.GetComponent<Image>().color = _colorKQ;

		isDisableAction = _showAction;



	}


	public void ShowBetPoker(string _currency, long _money)
	{
		imgBet.gameObject.SetActive(true);
		imgBet.transform.FindChild("Text").GetComponentInChildren<Text>().text = Utility.Convert.ChipToK(_money);
		// Only the exact string "XU" selects the xu icon and name; any other currency gets the IP
		// icon and name.
		if (_currency.Equals ("XU")) {
			imgBet.transform.FindChild("iconChip").GetComponentInChildren<Image>().sprite = iconXu;
			imgBet.transform.FindChild("iconChip").GetComponentInChildren<Text>().text = Singleton<GameManager>.Instance.stt.currentNameXu;
		}
		else {
			imgBet.transform.FindChild("iconChip").GetComponentInChildren<Image>().sprite = iconIp;
			imgBet.transform.FindChild("iconChip").GetComponentInChildren<Text>().text = Singleton<GameManager>.Instance.stt.currentNameIP;
		}
	}

	public void DisAbleBetPoker()
	{
		if(imgBet.isActiveAndEnabled)
		{
			imgBet.GetComponentInChildren<Text>().text = string.Empty;
			imgBet.gameObject.SetActive(false);
		}
	}

	public void StartCountDown(int cdTime, int remainTime = 0)
	{
		if (!imgCountDown.IsActive ()) {
			imgCountDown.gameObject.SetActive (true);
		}
		timeCountDown = cdTime;
		// A remainTime of 0 starts a fresh countdown. With cdTime 20 and remainTime 0 the ring
		// starts full; with remainTime 10 it starts half drained.
		currentCdTime = remainTime == 0 ?  timeCountDown : remainTime;

	}

	public virtual void Start()
	{
		if (lblResult != null) {
			posyLblResult = lblResult.transform.localPosition.y;
		}

		// Shows the standard avatar frame, enables the mask on the avatar's parent and hides the
		// alternative frame.
		isWP.SetActive (false);
		imgAvatar.transform.parent.GetComponent<Mask>().enabled = true;
		isElse.SetActive (true);

	}

	public void ShowNumberCard(int number){

		if(imgCardBlack != null){

			if (number <= 0) {
				imgCardBlack.gameObject.SetActive (false);
			}
			else {
				imgCardBlack.gameObject.SetActive (true);
				imgCardBlack.GetComponentInChildren<Text> ().text = number.ToString();
			}

		}

	}

	public override void PlayerUp() {
		base.PlayerUp ();
		btnInfo.gameObject.SetActive (false);
		btnInvite.gameObject.SetActive (true);
		if(imgCardBlack != null){
			imgCardBlack.gameObject.SetActive (false);
		}
	}

	public void ShowMoneyExchange(long moneyEx)
	{
		lblMoneyExchange.gameObject.SetActive (true);
		// Positive amounts show in yellow with a plus sign, while zero and negative amounts show
		// in red. For example, 5000 becomes a yellow "+" followed by the Chip text for 5000.
		string strmoneyex = moneyEx > 0 ? "<color=yellow>+" + Utility.Convert.Chip (moneyEx) + "</color>" : "<color=red>" + Utility.Convert.Chip (moneyEx)+"</color>";
		lblMoneyExchange.text = strmoneyex;
		// The label slides in from 100 units below its local position over 2 seconds. iTween then
		// calls HideMoneyExchange on this object, passing the label as its argument.
		iTween.MoveFrom (lblMoneyExchange.gameObject, iTween.Hash ("y", -100, "time", 2f, "islocal", true, "easetype", iTween.EaseType.easeOutSine, "oncomplete", "HideMoneyExchange", "oncompletetarget", gameObject, "oncompleteparams",lblMoneyExchange.gameObject));
	}


	public void HideMoneyExchange(GameObject obj)
	{
		obj.SetActive (false);
	}

	/// <summary>
	/// Indexes 0 to 2 show the matching result icon and, for the local user only, play the lose,
	/// win or special-win sound; any index of 3 or more hides all icons. In both cases objOneCard
	/// and objBaoSam are hidden and the countdown stops.
	/// </summary>
	public void ShowWin(int index){
		if(index < 3) {
			iconResult[index].gameObject.SetActive(true);
			if (player.playerInfo.username == Singleton<GameManager>.Instance.userInfo.username) {
				if(index == 1) {
					Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.WIN);
				}
				else if(index == 0) {
					Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.LOSE);
				}
				else if(index == 2) {
					Singleton<AudioManager>.Instance.PlaySound(AudioManager.SoundEfectCard.THANG_TRANG);
				}
			}
		} else {
			foreach(Image img in iconResult) {
				img.gameObject.SetActive(false);
			}
		}
		if (objOneCard != null) {
			objOneCard.SetActive(false);
			objBaoSam.SetActive(false);
		}
		StopCountDown();
		currentCdTime = 0;
	}

	public void StopCountDown()
	{
		imgCountDown.gameObject.SetActive(false);
		currentCdTime = 0;
	}

	protected override void Update () {
		// The ring only drains for a seated player whose turn it is. For example, timeCountDown 20
		// with 5 seconds left gives fillAmount 0.25.
		if (player!= null && player.inTurn && currentCdTime > 0) {
			currentCdTime -= Time.deltaTime;
			float percent = currentCdTime / timeCountDown;
			imgCountDown.fillAmount = percent;
		}
	}
}
