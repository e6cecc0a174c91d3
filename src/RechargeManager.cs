/*
 * Singleton that runs the recharge requests. It fetches payment methods, card types, SMS options
 * and in-app products from ServerWeb endpoints, and posts card and giftcode charges. Results go
 * out as Gate notifications that the recharge mediators route to views. Init subscribes store
 * callbacks for Android, iOS and Windows Phone. Successful Android purchases are sent to the
 * server for verification, and OnBillingVerifyCallBack rebuilds the user info and updates a
 * PlayerPrefs list of pending transactions. cardData caches the card-type reply so later requests
 * skip the network.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using System;
using MVC.entrance.gate;

public class RechargeManager : ManagerSingleton<RechargeManager>
{
    /// <summary>
    /// This static flag is set only by HandleOnInitComplete, after a successful Windows Phone store
    /// init.
    /// </summary>
    public static bool IsInited
    {
        get
        {
            return _IsInited;
        }
    }

    /// <summary>
    /// Holds the card-type reply cached by GetCardType; while it is null, GetListCardType sends
    /// nothing.
    /// </summary>
    public IDictionary cardData;

    public IDictionary iapData;

    /// <summary>
    /// Holds the last reply from GetListSMS, stored before 187 is sent so that listeners can read
    /// it.
    /// </summary>
    public IDictionary smsData;

    /// <summary>
    /// RechargeCardView.Start passes this value to its SetTyLe.
    /// </summary>
    public float exchangeRateCard;

    /// <summary>
    /// Handles the on purchase win phone finished.
    /// </summary>
    /// <param name="responce">Responce.</param>
    public void HandleOnPurchaseWinPhoneFinished(WP8PurchseResponce responce)
    {
    }

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init(){
        // Calling Init twice would subscribe every handler twice. The iOS init, iOS verification
        // and WP8 init handlers remove themselves after they fire.
        AndroidInAppPurchaseManager.OnPurchaseFinished += OnAndroidBillingFinish;
        IOSInAppPurchaseManager.OnTransactionComplete += OnIOSTransactionFinish;
        IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
        IOSInAppPurchaseManager.OnVerificationComplete += OnIOSCompleteVerify;
        WP8InAppPurchasesManager.OnInitComplete += HandleOnInitComplete;
        WP8InAppPurchasesManager.OnPurchaseFinished += HandleOnPurchaseWinPhoneFinished;
    }

    public void ReHandleOnPurchaseWinPhoneFinished(WP8PurchseResponce responce)
    {
    }

    static bool _IsInited = false;
    /// <summary>
    /// Handles the om wp8 init complete.
    /// </summary>
    /// <param name="result">Result.</param>
    static void HandleOnInitComplete(WP8_InAppsInitResult result)
    {
        Utility.Utility.ShowDebugLog("2222222222222 "+ result.IsFailed );
        // On failure the handler stays subscribed, so a later init result is still handled. On
        // success it unsubscribes and sends 185 so that the IAP view builds its list.
        if (result.IsFailed)
        {
            Utility.Utility.ShowErrorLog("init false");
            return;
        }
        Utility.Utility.ShowErrorLog("init trueeeeeeeeeeee count product" + WP8InAppPurchasesManager.instance.products.Count);
        _IsInited = true;
        WP8InAppPurchasesManager.OnInitComplete -= HandleOnInitComplete;
        Gate.instance.sendNotification(185);
    }

    /// <summary>
    /// Ons the android billing finish.
    /// </summary>
    /// <param name="result">Result.</param>
    public void OnAndroidBillingFinish(BillingResult result)
    {
        // Closes the waiting overlay opened by the item click. Only a successful purchase is
        // posted to the verify endpoint, with the user's credentials, receipt JSON, signature and
        // cp.
        UIManager.Instance.closeWaitting();
        if (result.isSuccess)
        {
            WWWForm wwwFrm = new WWWForm();
            wwwFrm.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
            wwwFrm.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);

            wwwFrm.AddField("receipt", result.purchase.originalJson);
            wwwFrm.AddField("signature", result.purchase.signature);
            wwwFrm.AddField("cp", Singleton<GameManager>.Instance.stt.cp);

            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GOOGLE_VERIFY_BILLING, wwwFrm, OnBillingVerifyCallBack);
        }
        else
        {
            UIManager.Instance.ShowMessage("Thanh toán không thành công!");
        }
    }

	/// <summary>
	/// Res the request billing android.
	/// </summary>
	/// <param name="billing">Billing.</param>
	public void ReRequestBillingAndroid(string billing){
		// Replays verification from a pipe-separated stored purchase record instead of a live
		// BillingResult, posting the same fields to the same endpoint.
		UIManager.Instance.closeWaitting ();
		GooglePurchaseTemplate result = GetGooglePurchaseTemplate(billing);
        WWWForm wwwFrm = new WWWForm();
        wwwFrm.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        wwwFrm.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);

        wwwFrm.AddField("receipt", result.originalJson);
        wwwFrm.AddField("signature", result.signature);
        wwwFrm.AddField("cp", Singleton<GameManager>.Instance.stt.cp);

        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GOOGLE_VERIFY_BILLING, wwwFrm, OnBillingVerifyCallBack);
	}

    private GooglePurchaseTemplate GetGooglePurchaseTemplate(string data)
    {
        GooglePurchaseTemplate result = new GooglePurchaseTemplate();
        // The record needs at least 11 pipe-separated fields: indexes 0 and 1 are skipped, and 2
        // through 10 fill SKU, package, payload, order id, state, token, signature, time and
        // original JSON. For example, a|b|s|p|d|o|st|t|g|1000|j gives SKU s and time 1000. Fewer
        // fields throw IndexOutOfRangeException, and a non-numeric field 9 makes Convert.ToInt64
        // throw.
        string[] _temArr = data.Split(new string[] { "|" }, System.StringSplitOptions.None);
        result.SKU = _temArr[2];
        result.packageName = _temArr[3];
        result.developerPayload = _temArr[4];
        result.orderId = _temArr[5];
        result.SetState(_temArr[6]);
        result.token = _temArr[7];
        result.signature = _temArr[8];
        result.time = System.Convert.ToInt64(_temArr[9]);
        result.originalJson = _temArr[10];
        return result;
    }

	/// <summary>
	/// Gets the payment list.
	/// </summary>
	public void GetPaymentList ()
	{
        // cp is sent in the parameter table rather than a form. On success the DATA list, which is
        // null if it is not an ArrayList, is sent as 181, and RechargeMediator passes it to
        // RechargeView.SetPaymentList.
        System.Collections.Hashtable _para = new System.Collections.Hashtable ();
		_para.Add("cp",Singleton<GameManager>.Instance.stt.cp);
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_GET_PAYMENT_METHOD_LIST,null, (bool isDone, WWW response, System.Collections.IDictionary json) => {
			if (isDone) {
                System.Collections.ArrayList values = json [ServerWeb.DATA] as System.Collections.ArrayList;
				Gate.instance.sendNotification (181, values);
			} else {
				UIManager.Instance.ShowMessage ("Kết nối tới máy chủ thất bại!");
			}
		},_para);
	}

	/// <summary>
	/// Gets the list card type.
	/// </summary>
	public void GetListCardType ()
	{
		// This method only replays cached data and never fetches, so 191 is sent only after
		// GetCardType has stored a reply.
		if (cardData == null) {
			return;
		}
		Gate.instance.sendNotification(191, cardData);
	}

    public void GetListSMS(string telco)
    {
        // Sends cp, username and the telco argument. The waiting overlay shown here is closed in
        // the callback on both success and failure.
        System.Collections.Hashtable _para = new System.Collections.Hashtable();
        _para.Add("cp", Singleton<GameManager>.Instance.stt.cp);
        _para.Add("username", Singleton<GameManager>.Instance.userInfo.username);
        _para.Add("telco", telco);

        UIManager.Instance.showWaitting(string.Empty);
        
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_SMS_TYPE, null, (bool isDone, WWW response, System.Collections.IDictionary json) => {
            UIManager.Instance.closeWaitting();
            if (isDone)
            {
                this.smsData = json;
                Gate.instance.sendNotification(187);
            }
            else
            {
                UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
            }
        }, _para);
    }

	/// <summary>
	/// Gets the type of the card.
	/// </summary>
    public void GetCardType()
    {
        // The first call fetches and caches the reply; later calls send the cached dictionary as
        // 183 at once, without a request.
        if (cardData == null)
        {
            System.Collections.Hashtable _para = new System.Collections.Hashtable();
            _para.Add("cp", Singleton<GameManager>.Instance.stt.cp);
            ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_CARD_TYPE, null, (bool isDone, WWW response, System.Collections.IDictionary json) => {
                // A failed request caches nothing, so the next call tries the fetch again.
                if (isDone)
                {
                    Gate.instance.sendNotification(183, json);
                    cardData = json;
                }
                else
                {
                    UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
                }
            }, _para);
        }
        else
        {

            Gate.instance.sendNotification(183, cardData);
        }

    }

	/// <summary>
	/// Ons the recharge.
	/// </summary>
	/// <param name="pin">Pin.</param>
	/// <param name="serial">Serial.</param>
	/// <param name="type">Type.</param>
	public void OnRechargeCard (string pin, string serial, string type)
	{
		// Serves both card charges (through 188) and giftcodes (type IP, empty serial). The form
		// carries credentials, card_type, pin, serial and cp. The waiting overlay shown after the
		// request starts is closed by OnRechargeCardCallback only when isDone is true.
		WWWForm _frmCustom = new WWWForm();
		_frmCustom.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
		_frmCustom.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
		_frmCustom.AddField("card_type", type);
		_frmCustom.AddField("pin", pin);
		_frmCustom.AddField("serial", serial);
		_frmCustom.AddField("cp", Singleton<GameManager>.Instance.stt.cp);
		ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_CARD_CHARGING, _frmCustom, OnRechargeCardCallback);
		UIManager.Instance.showWaitting("Vui lòng đợi");
	}
		
	/// <summary>
	/// Called when on RechargeCardCallback.
	/// </summary>
	/// <param name="isDone">If set to <c>true</c> is done.</param>
	/// <param name="response">Response.</param>
	/// <param name="json">Json.</param>
	private void OnRechargeCardCallback (bool isDone, WWW response, System.Collections.IDictionary json)
	{
		// When the request completes, a status other than "1" together with a msg shows that
		// message; success shows nothing here.
		if (isDone) {
			UIManager.Instance.closeWaitting();
            if (json.Contains(ServerWeb.STATUS) && json[ServerWeb.STATUS].ToString() != "1" && json.Contains("msg"))
            {
                UIManager.Instance.ShowMessage(json["msg"].ToString());
            }
		}
	}

    /// <summary>
    /// This handler is static and removes itself, so it handles only the first StoreKit init result
    /// and only logs the outcome.
    /// </summary>
    static void OnStoreKitInitComplete(ISN_Result result) {
        IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
        if(result.IsSucceeded) {
            Utility.Utility.ShowDebugLog("Inited successfully, Available products count: " + ISN_Singleton<IOSInAppPurchaseManager>.Instance.Products.Count);
        } else {
            Utility.Utility.ShowDebugLog("StoreKit Init Failed.  Error code: " + result.Error.Code + "\nError description:" + result.Error.Description);
        }
	}

	/// <summary>
	/// A successful transaction only closes the overlay; a failure logs the error and receipt and
	/// shows a message.
	/// </summary>
	public void OnIOSTransactionFinish(IOSStoreKitResult result){
        UIManager.Instance.closeWaitting();
		if (!result.IsSucceeded) {
			Utility.Utility.ShowDebugLog ("result.Error.Description:" + result.Error.Description);
			Utility.Utility.ShowDebugLog ("result.Receipt:" + result.Receipt);
            UIManager.Instance.ShowMessage("Thanh toán không thành công!");
		} 
	}

    /// <summary>
    /// On a completed request whose status is not "1", this shows msg if present and returns.
    /// Otherwise it looks up the DATA table's transaction_id in the PlayerPrefs pending list. On
    /// Android it parses the stored record and consumes its SKU if the SKU is owned, then removes
    /// the entry and saves the list. Finally it rebuilds the user info from DATA, and status "1"
    /// deletes the whole pending list.
    /// </summary>
    public void OnBillingVerifyCallBack(bool isDone, WWW response, System.Collections.IDictionary json)
    {
		UIManager.Instance.closeWaitting ();
        if (isDone)
        {
            if (json[ServerWeb.STATUS].ToString() != "1")
            {
                if (json.Contains("msg"))
                {
                    UIManager.Instance.ShowMessage(json["msg"].ToString());
                }
                return;
            }
            if (json.Contains(ServerWeb.DATA)){
                System.Collections.Hashtable _dataJson = json[ServerWeb.DATA] as System.Collections.Hashtable;
                if (PlayerPrefs.HasKey(Fields.Cache.IAP_CHECK_LIST))
                {
                    System.Collections.Generic.Dictionary<string, string> _dicList = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, string>>(PlayerPrefs.GetString(Fields.Cache.IAP_CHECK_LIST));
                    // Each entry maps a transaction id to the pipe-separated record format that
                    // GetGooglePurchaseTemplate parses.
                    if (_dicList.ContainsKey(_dataJson["transaction_id"].ToString()))
                    {
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            GooglePurchaseTemplate result = GetGooglePurchaseTemplate(_dicList[_dataJson["transaction_id"].ToString()]);
                            // The SKU is consumed only when the manager still reports it as
                            // purchased.
                            if (UM_InAppPurchaseManager.Instance.IsProductPurchased(result.SKU)){
                                Utility.Utility.ShowDebugLog("Calling consum.....");
                                 AndroidInAppPurchaseManager.Instance.Consume(result.SKU);
                            }else{
                                Utility.Utility.ShowDebugLog("Not calling consum.......");
                            }
                        }

                        _dicList.Remove(_dataJson["transaction_id"].ToString());
                        PlayerPrefs.SetString(Fields.Cache.IAP_CHECK_LIST, Newtonsoft.Json.JsonConvert.SerializeObject(_dicList));
                    }
                }
                Singleton<GameManager>.Instance.userInfo = new UserInfo(json[ServerWeb.DATA] as System.Collections.Hashtable);
            }
            if (json[ServerWeb.STATUS].ToString() == "1")
            {
                PlayerPrefs.DeleteKey(Fields.Cache.IAP_CHECK_LIST);
            }
        }
    }
	/// <summary>
	/// Raises the IO SC complete verify event.
	/// </summary>
	/// <param name="result">Result.</param>
	private void OnIOSCompleteVerify (IOSStoreKitVerificationResponse result) {
		// Removes itself on the first call, so only the first verification result is logged;
		// status 0 adds a success log, and nothing else happens either way.
		IOSInAppPurchaseManager.OnVerificationComplete -= OnIOSCompleteVerify;
		Utility.Utility.ShowDebugLog("On Verify result:" + result.status +",json:" + result.originalJSON);
		if(result.status == 0) {
			Utility.Utility.ShowDebugLog("Verify success....");
		}
	}

    public void GetListIAP()
    {
        System.Collections.Hashtable _para = new System.Collections.Hashtable();
        // Chooses the provider by platform: Android sends GOOGLE, iPhone sends APPLE, the WSA and
        // WP8 players send WINPHONE, and any other platform, such as the editor, sends GOOGLE.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                _para.Add("provider", "GOOGLE");
                break;
            case RuntimePlatform.IPhonePlayer:
                _para.Add("provider", "APPLE");
                break;
            case RuntimePlatform.WSAPlayerX86:
            case RuntimePlatform.WSAPlayerX64:
            case RuntimePlatform.WSAPlayerARM:
            case RuntimePlatform.WP8Player:
                _para.Add("provider", "WINPHONE");
                break;
            default:
                _para.Add("provider", "GOOGLE");
                break;
        }
        _para.Add("cp", Singleton<GameManager>.Instance.stt.cp);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_IAP_PRODUCT, null, (bool isDone, WWW response, System.Collections.IDictionary json) => {
            if (isDone)
            {
                // A reply without DATA changes nothing. With DATA, all four product lists are
                // cleared first, but only the UltimateMobileSettings list is refilled.
                if (json.Contains(ServerWeb.DATA))
                {
                    UltimateMobileSettings.Instance.InAppProducts.Clear();
                    AndroidNativeSettings.Instance.InAppProducts.Clear();
                    IOSNativeSettings.Instance.InAppProducts.Clear();
                    WP8InAppPurchasesManager.instance.products.Clear();
                    System.Collections.ArrayList _dataList = json[ServerWeb.DATA] as System.Collections.ArrayList;
                    if(_dataList != null)
                        {
                            Utility.Utility.ShowErrorLog("SetData "+ _dataList.Count);
                        }
                        foreach (object _objData in _dataList)
                    {
                        string itemKey;
                        System.Collections.Hashtable _dataJson = _objData as System.Collections.Hashtable;
                        UM_InAppProduct product = new UM_InAppProduct();
                        // product_id becomes the shared id for every store. A product is
                        // consumable only when product_type is present and equals consumer. price
                        // and receive_value stay strings, and RechargeIAPItem formats them.
                        product.AndroidId = itemKey = _dataJson["product_id"].ToString();
						product.WP8Id = itemKey;
						product.IOSId = itemKey;
						product.id = itemKey;
                        product.IsConsumable = false;
                        if (_dataJson.ContainsKey("product_type"))
                        {
                            product.IsConsumable = (_dataJson["product_type"].ToString() == "consumer");
                        }
                        product._price = (_dataJson["price"].ToString());
                        product.Money_Recive = (_dataJson["receive_value"].ToString());
                        
                        UltimateMobileSettings.Instance.InAppProducts.Add(product);
                    }
                    // If billing is not yet initialised, the overlay stays up until
                    // OnBillingConnectFinishedAction runs; otherwise 185 is sent at once so that
                    // RechargeIAPView.SetData draws the products.
                    if (!SA_Singleton<UM_InAppPurchaseManager>.Instance.IsInited)
                    {
                        UIManager.Instance.showWaitting("Vui lòng đợi");
                        Utility.Utility.ShowDebugLog("Calling init iap.............");
						UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
						SA_Singleton<UM_InAppPurchaseManager>.Instance.Init();
                    }
                    else
                    {
						UIManager.Instance.closeWaitting();
						Gate.instance.sendNotification(185);

                    }

                }
            }
            else
            {
                UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
            }
        }, _para);
    }

    private void OnBillingConnectFinishedAction(UM_BillingConnectionResult result)
    {
        UIManager.Instance.closeWaitting();
        // The handler unsubscribes on every outcome, so a retry through GetListIAP subscribes
        // afresh; only success sends 185.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
        if(result.isSuccess) { 
            Utility.Utility.ShowDebugLog("On init billing success...");
            Gate.instance.sendNotification(185);
        } 
        else {
            UIManager.Instance.ShowMessage("Có lỗi xảy ra. Vui lòng thử lại sau");
        }
    }
}
