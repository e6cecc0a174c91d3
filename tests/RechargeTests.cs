/*
 * Drives the recharge hub and its card, gift-code and in-app popups. The tests cover tab and
 * card-type lists, local input checks, server refusals shown as messages, and a paid purchase
 * going through billing verification. Dispose resets each global the tests change: the store's
 * paid flag, Application.platform, GameManager.agc and the cached IAP check list. It then closes
 * the windows, since all of these outlast a single test.
 */
using System;
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

namespace Tests;

public class RechargeTests : IDisposable
{
    /// <summary>
    /// The platform is saved at construction so Dispose can restore it after the test that switches
    /// to Android.
    /// </summary>
    readonly RuntimePlatform platform = Application.platform;

    public RechargeTests() => Game.Start();

    public void Dispose()
    {
        UM_InAppPurchaseManager.testAnswersPaid = false;
        Application.platform = platform;
        Singleton<GameManager>.Instance.agc = false;
        PlayerPrefs.DeleteKey(Fields.Cache.IAP_CHECK_LIST);
        Shown.CloseAll("ui_recharge_card", "ui_recharge_giftcode", "ui_recharge_inapp", "ui_recharge");
    }

    /// <summary>
    /// After a request ends, whether it succeeds or fails, the wait overlay must still exist but be
    /// inactive.
    /// </summary>
    static void AssertWaitOverlayClosed()
    {
        Assert.NotNull(Loading.Instance);
        Assert.False(Loading.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void CardTopUpIsSentAndItsRefusalShown()
    {
        Game.Login("pay_card");
        // With agc set, the hub is expected to list two tabs, the card tab and In-app.
        Singleton<GameManager>.Instance.agc = true;
        Game.Open("ui_recharge");
        Assert.Equal(new List<string> { "Thẻ cào", "In-app" }, Shown.Rows("ui_recharge/grid"));

        Assert.True(Game.Click("btn_card"));
        Assert.Equal(new List<string> { "VIETTEL", "MOBIFONE", "VINAPHONE", "IP" }, Shown.Rows("gridCarType"));
        RechargeCardView view = Game.Find("ui_recharge_card").GetComponent<RechargeCardView>();
        RechargeCardItem first = view.gridCarType.transform.GetChild(0).GetComponent<RechargeCardItem>();
        // The first card type starts out selected, and the large type image shows that item's
        // texture.
        Assert.True(first.objActive.activeSelf);
        Assert.Same(first.img.texture, view.ImgTypeCard.texture);
        Assert.NotNull(view.ImgTypeCard.texture);

        Game.Type("txtNumber", "123456789");
        Game.Type("txtSerial", "987654321");
        Assert.True(Game.Click("btnAccept"));
        // The number and serial pass the local checks but the server refuses them. Its message is
        // shown and the overlay closes.
        Assert.Equal("Mã thẻ hoặc số serial không hợp lệ!", Shown.Message());
        AssertWaitOverlayClosed();
    }

    // card null: the popup opened without the hub, so no type is listed or chosen. IP needs no serial.
    [Theory]
    [InlineData(null, "123", "456", "Bạn chưa chọn loại thẻ!.\n Vui lòng kiểm tra lại!")]
    [InlineData("VIETTEL", "", "456", "Dữ liệu nhập không được trống.\n Vui lòng kiểm tra lại!")]
    [InlineData("IP", "123", "", "Mã giftcode không hợp lệ!")]
    public void CardPopupChecksTypePinAndSerial(string card, string pin, string serial, string expected)
    {
        Game.Login("pay_checks");
        if (card == null)
        {
            Game.Open("ui_recharge_card");
        }
        else
        {
            Game.Open("ui_recharge");
            Game.Click("btn_card");
            Assert.True(Game.Click(card));
        }
        // The serial field exists for every card type except IP, and also when no type is chosen.
        Assert.Equal(card != "IP", Game.Find("txtSerial") != null);
        Game.Type("txtNumber", pin);
        Game.Type("txtSerial", serial);
        Game.Click("btnAccept");
        Assert.Equal(expected, Shown.Message());
    }

    [Theory]
    [InlineData("", "Hãy nhập mã Giftcode!")]
    [InlineData("QUA2024", "Mã giftcode không hợp lệ!")]
    public void GiftCodeChecksItsCodeAndSendsIt(string code, string expected)
    {
        Game.Login("pay_gift");
        Game.Open("ui_recharge");
        Assert.True(Game.Click("btn_giftcode"));
        Game.Type("txtNumber", code);
        Game.Click("btnAccept");
        Assert.Equal(expected, Shown.Message());
    }

    [Fact]
    public void InAppPurchaseListsProductsAndEndsUnpaid()
    {
        Game.Login("pay_iap");
        Game.Open("ui_recharge");
        Assert.True(Game.Click("btn_inapp"));
        // Each active product row reads its price and then its amount, joined with spaces by
        // Shown.Rows.
        Assert.Equal(new List<string> { "20,000 VND 200,000", "50,000 VND 500,000", "100,000 VND 1,000,000" }, Shown.Rows("ui_recharge_inapp/grid"));
        Assert.True(Game.Click("product"));
        // testAnswersPaid is false here, so the store answers unpaid and the purchase ends with
        // this message.
        Assert.Equal("Thanh toán không thành công!", Shown.Message());
        AssertWaitOverlayClosed();
    }

    // A paid purchase goes to verification; a refusal keeps the check list, a confirmation
    // consumes the purchase, drops the list and takes the account data of the reply.
    [Fact]
    public void PaidPurchaseIsVerifiedAndTheCheckListFollowsTheReply()
    {
        Application.platform = RuntimePlatform.Android;
        UM_InAppPurchaseManager.testAnswersPaid = true;
        string sku = "cardgame.pack20k";
        // The check list is a JSON object keyed by transaction id T1. Its value is a
        // pipe-separated record that contains the sku and T1. It is stored before login so the
        // paid purchase can be matched against it.
        string list = "{\"T1\":\"0|0|" + sku + "|vn.cardgame|p|T1|0|tok|sig|1700000000|{}\"}";
        PlayerPrefs.SetString(Fields.Cache.IAP_CHECK_LIST, list);
        Game.Login("pay_paid");
        Game.Open("ui_recharge");
        Game.Open("ui_recharge_inapp");
        Game.Click("product");
        // Verification is refused. The cached list stays exactly as stored and the product stays
        // purchased, so the purchase can be verified again.
        Assert.Equal("Giao dịch không hợp lệ!", Shown.Message());
        AssertWaitOverlayClosed();
        Assert.Equal(list, PlayerPrefs.GetString(Fields.Cache.IAP_CHECK_LIST));
        Assert.True(UM_InAppPurchaseManager.Instance.IsProductPurchased(sku));

        var data = new System.Collections.Hashtable { { "transaction_id", "T1" }, { "username", "pay_paid" }, { "money", 300000 } };
        // A confirming reply is passed in directly: status 1, transaction T1 and money 300000.
        // This consumes the purchase, deletes the cached key and sets the user's money from the
        // reply.
        RechargeManager.Instance.OnBillingVerifyCallBack(true, null, new System.Collections.Hashtable { { "status", 1 }, { "data", data } });
        Assert.False(UM_InAppPurchaseManager.Instance.IsProductPurchased(sku));
        Assert.False(PlayerPrefs.HasKey(Fields.Cache.IAP_CHECK_LIST));
        Assert.Equal(300000, Singleton<GameManager>.Instance.userInfo.money);
    }
}
