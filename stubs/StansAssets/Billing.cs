// Stand-in for Stan's Assets billing (Ultimate Mobile, Android, iOS, WP8): the store connects, and every purchase answers unpaid through the platform's purchase event unless a test sets UM_InAppPurchaseManager.testAnswersPaid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
    // Set only by tests: purchases then answer paid.
    public static bool testAnswersPaid;

    public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction = delegate {};

    public bool IsInited { get; private set; }

    public List<UM_InAppProduct> InAppProducts
    {
        get { return UltimateMobileSettings.Instance.InAppProducts; }
    }

    /// <summary>
    /// Marks the manager ready and reports success at once, without contacting any store, while the
    /// library connects to the platform's billing service and reports the outcome only when that
    /// service answers.
    /// </summary>
    public void Init()
    {
        IsInited = true;
        OnBillingConnectFinishedAction(new UM_BillingConnectionResult(true));
    }

    // The purchase goes to the store of the platform, which answers through its own event.
    public void Purchase(string productId)
    {
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                IOSInAppPurchaseManager.Instance.BuyProduct(productId);
                break;
            case RuntimePlatform.WSAPlayerX86:
            case RuntimePlatform.WSAPlayerX64:
            case RuntimePlatform.WSAPlayerARM:
            case RuntimePlatform.WP8Player:
                WP8InAppPurchasesManager.instance.Purchase(productId);
                break;
            default:
                AndroidInAppPurchaseManager.Instance.Purchase(productId);
                break;
        }
    }

    /// <summary>
    /// Checks the Android list on every platform, while the library checks the purchases of the
    /// store on the running platform.
    /// </summary>
    public bool IsProductPurchased(string productId)
    {
        return AndroidInAppPurchaseManager.Instance.purchasedSkus.Contains(productId);
    }
}

public class UM_InAppProduct
{
    public string id = string.Empty;
    public string AndroidId = string.Empty;
    public string IOSId = string.Empty;
    public string WP8Id = string.Empty;
    public bool IsConsumable;
    public string _price = string.Empty;
    public string Money_Recive = string.Empty;
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;

    public UM_BillingConnectionResult(bool success)
    {
        isSuccess = success;
    }
}

public class UltimateMobileSettings : ScriptableObject
{
    private static UltimateMobileSettings instance;
    public List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>();

    public static UltimateMobileSettings Instance
    {
        get { return instance ?? (instance = CreateInstance<UltimateMobileSettings>()); }
    }
}

// Android

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static event Action<BillingResult> OnPurchaseFinished = delegate {};

    public List<string> purchasedSkus = new List<string>();

    public void Purchase(string sku)
    {
        GooglePurchaseTemplate purchase = new GooglePurchaseTemplate();
        purchase.SKU = sku;
        if (UM_InAppPurchaseManager.testAnswersPaid)
        {
            purchase.orderId = "TEST." + Guid.NewGuid().ToString("N");
            purchase.token = Guid.NewGuid().ToString("N");
            purchase.signature = "test";
            purchase.time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            purchase.originalJson = "{\"orderId\":\"" + purchase.orderId + "\",\"productId\":\"" + sku
                + "\",\"purchaseTime\":" + purchase.time + ",\"purchaseToken\":\"" + purchase.token + "\"}";
            purchasedSkus.Add(sku);
        }
        OnPurchaseFinished(new BillingResult(UM_InAppPurchaseManager.testAnswersPaid, purchase));
    }

    /// <summary>
    /// Only drops the SKU from purchasedSkus and raises no event, while the library asks Google
    /// Play to consume the purchase and reports the result through an event.
    /// </summary>
    public void Consume(string sku)
    {
        purchasedSkus.Remove(sku);
    }
}

public class BillingResult
{
    public bool isSuccess;
    public GooglePurchaseTemplate purchase;

    public BillingResult(bool success, GooglePurchaseTemplate purchase)
    {
        isSuccess = success;
        this.purchase = purchase;
    }
}

public class GooglePurchaseTemplate
{
    public string SKU = string.Empty;
    public string packageName = string.Empty;
    public string developerPayload = string.Empty;
    public string orderId = string.Empty;
    public int state;
    public string token = string.Empty;
    public string signature = string.Empty;
    public long time;
    public string originalJson = string.Empty;

    public void SetState(string code)
    {
        int.TryParse(code, out state);
    }
}

public class GoogleProductTemplate
{
}

public class AndroidNativeSettings : ScriptableObject
{
    private static AndroidNativeSettings instance;
    public List<GoogleProductTemplate> InAppProducts = new List<GoogleProductTemplate>();

    public static AndroidNativeSettings Instance
    {
        get { return instance ?? (instance = CreateInstance<AndroidNativeSettings>()); }
    }
}

// iOS

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager>
{
    public static event Action<ISN_Result> OnStoreKitInitComplete = delegate {};
    public static event Action<IOSStoreKitResult> OnTransactionComplete = delegate {};
    public static event Action<IOSStoreKitVerificationResponse> OnVerificationComplete = delegate {};

    public List<IOSProductTemplate> Products = new List<IOSProductTemplate>();

    public void BuyProduct(string productId)
    {
        IOSStoreKitResult result = new IOSStoreKitResult(UM_InAppPurchaseManager.testAnswersPaid ? null : new ISN_Error(1, "Payment declined"));
        if (result.IsSucceeded)
        {
            result.Receipt = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("test receipt " + productId));
        }
        OnTransactionComplete(result);
    }
}

public class ISN_Error
{
    public int Code;
    public string Description;

    public ISN_Error(int code, string description)
    {
        Code = code;
        Description = description;
    }
}

public class ISN_Result
{
    public ISN_Error Error;

    public bool IsSucceeded
    {
        get { return Error == null; }
    }

    public ISN_Result(ISN_Error error)
    {
        Error = error;
    }
}

public class IOSStoreKitResult : ISN_Result
{
    public string Receipt = string.Empty;

    public IOSStoreKitResult(ISN_Error error) : base(error)
    {
    }
}

public class IOSStoreKitVerificationResponse
{
    public int status;
    public string originalJSON = string.Empty;
}

public class IOSProductTemplate
{
}

public class IOSNativeSettings : ScriptableObject
{
    private static IOSNativeSettings instance;
    public List<IOSProductTemplate> InAppProducts = new List<IOSProductTemplate>();

    public static IOSNativeSettings Instance
    {
        get { return instance ?? (instance = CreateInstance<IOSNativeSettings>()); }
    }
}

// Windows Phone 8

public class WP8InAppPurchasesManager
{
    public static readonly WP8InAppPurchasesManager instance = new WP8InAppPurchasesManager();

    public static event Action<WP8_InAppsInitResult> OnInitComplete = delegate {};
    public static event Action<WP8PurchseResponce> OnPurchaseFinished = delegate {};

    public List<string> products = new List<string>();

    public void Purchase(string productId)
    {
        OnPurchaseFinished(new WP8PurchseResponce());
    }
}

public class WP8_InAppsInitResult
{
    public bool IsFailed;
}

public class WP8PurchseResponce
{
}
