/*
 * Card recharge popup. Start sends 182, which RechargeMediator turns into
 * RechargeManager.GetCardType, whose 183 reply fills the grid through SetCardType. Update waits
 * until the default card's image has loaded, then selects it. A selection stores the type, copies
 * the texture, and shows the serial field unless the title reads IP. Accept checks the inputs and
 * sends 188 with number, serial and type, which ends in RechargeManager.OnRechargeCard.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using MVC.entrance.gate;
using System.Collections.Generic;
using MVC.interfaces;

public class RechargeCardView : PopupBase {

	public InputField txtNumber;
	public InputField txtSerial;
    public Button btnAccept;
	public GameObject gridCarType;
	public GameObject itemCard;
    public RawImage ImgTypeCard;
	private RechargeCardItem cardItemFirst;

    void Awake() {
        // The mediator is registered in Awake so it is listening before Start sends 182; OnDestroy
        // removes the same id 18.
        Gate.instance.registerMediator(new RechargeCardMediator(this, 18));
    }

    private void SetTyLe(float ratio ){ }

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		Gate.instance.removeMediator(18);
	}

	public override void Start ()
    {
        base.Start();

        MVC.entrance.gate.Gate.instance.sendNotification(182);

        this.btnAccept.onClick.AddListener (()=>{
			if (string.IsNullOrEmpty (this.cardType)) {
				UIManager.Instance.ShowMessage("Bạn chưa chọn loại thẻ!.\n Vui lòng kiểm tra lại!");
				return;
			}
            // The number is always required; the serial is required only when the selected title
            // is not IP. current_item is safe to read here because cardType is only ever set by
            // OnSelectCardType, which also sets current_item.
            if (string.IsNullOrEmpty (this.txtNumber.text) || (!"IP".Equals(this.current_item.txtTitle.text) && string.IsNullOrEmpty (this.txtSerial.text))) {
				UIManager.Instance.ShowMessage("Dữ liệu nhập không được trống.\n Vui lòng kiểm tra lại!");
				return;
			}
            MVC.entrance.gate.Gate.instance.sendNotification (188 ,new object[] { this.txtNumber.text, this.txtSerial.text, this.cardType });
		});
		
		SetTyLe(RechargeManager.Instance.exchangeRateCard);
	}

	// Update is called once per frame
	public void Update () {
		// This is polled every frame because card images load asynchronously; the default item is
		// selected once its texture arrives, then cleared so it is not selected again.
		if (this.cardItemFirst != null && this.cardItemFirst.img.texture != null) {
			OnSelectCardType (this.cardItemFirst);
			this.cardItemFirst = null;
		}
	}

    public override string uiName
    {
        get
        {
            return "ui_recharge_card";
        }
    }

    public void SetCardType(System.Collections.IDictionary data)
	{
		if (data != null) {
            System.Collections.ArrayList values = data [ServerWeb.DATA] as System.Collections.ArrayList;
            // The grid is built only while it has at most one child, so repeated 183 or 191
            // replies do not add the items twice.
            if (values != null && gridCarType.transform.childCount <= 1) {	
				for (int i = 0; i < values.Count; i++) {
                    System.Collections.Hashtable j = values [i] as System.Collections.Hashtable;
					string type = j ["name"].ToString ();
					string url = j ["img"].ToString ();
					GameObject objt = Instantiate (itemCard);
                    RechargeCardItem item = objt.GetComponent<RechargeCardItem> ();
					item.SetData (url, type);
					objt.transform.SetParent (gridCarType.transform);
					objt.SetActive (true);	
					objt.transform.localScale = new Vector3 (1, 1, 1);
					// The item whose name equals card_default becomes cardItemFirst; if several
					// match, the last one wins.
					if (type.Equals (data["card_default"].ToString ())){
						this.cardItemFirst = item;
					}
				}
			}
		} else {
			UIManager.Instance.ShowMessage("Có lỗi xảy ra!!!");
		}
	}

    private RechargeCardItem current_item;

	public void OnSelectCardType (RechargeCardItem  cardItem)
	{
		this.cardType = cardItem.typeCard;
		this.ImgTypeCard.texture = cardItem.img.texture; 
        if (current_item != null)
        {
            current_item.objActive.SetActive(false);
        }
        current_item = cardItem;
        current_item.objActive.SetActive(true);

        if ("IP".Equals(current_item.txtTitle.text))
        {
            this.txtSerial.gameObject.SetActive(false);
        }
        else
        {
            this.txtSerial.gameObject.SetActive(true);
        }
    }

	string cardType;
}
