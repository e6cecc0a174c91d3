/*
 * xUnit tests that drive single UI views and platform helpers through the test host and check what
 * each one shows or reports. Each test gets a new instance, so the constructor starts the host
 * before every test and Dispose undoes the process-wide changes the tests make. Those changes are
 * the platform value, the current scene and two windows the tests open. Without that cleanup, a
 * later test would inherit another test's platform, scene or open windows.
 */
using System;
using Host;
using MVC.commands;
using MVC.entrance.gate;
using UnityEngine;
using Xunit;

namespace Tests;

public class SmallJobsTests : IDisposable
{
    /// <summary>
    /// Captured once per instance so Dispose can put back whatever IPSettingNamesThePlatform
    /// assigns to Application.platform.
    /// </summary>
    readonly RuntimePlatform platform = Application.platform;

    public SmallJobsTests() => Game.Start();

    public void Dispose()
    {
        Application.platform = platform;
        GameManager.CurrentScene = ESceneName.Hall;
        Shown.CloseAll("ui_profile", "ui_buy_money_joind");
    }

    // A scene that is neither Hall nor Lobby, such as a table.
    const ESceneName TABLE = (ESceneName)2;

    /// <summary>
    /// Both cases pair a scene with a name. In Lobby a set full name is shown and a click opens
    /// ui_profile. In the table scene a blank full name gives way to the login name, and the click
    /// opens nothing.
    /// </summary>
    [Theory]
    [InlineData("Hoa Tran", ESceneName.Lobby, "Hoa Tran", true)]
    [InlineData(" ", TABLE, "hdr_user", false)]
    public void HeaderShowsTheSessionAndOpensTheProfileInHallOrLobby(string fullName, ESceneName scene, string name, bool opens)
    {
        Game.Login("hdr_user");
        UserInfo user = Singleton<GameManager>.Instance.userInfo;
        user.fullName = fullName;
        user.money = 1234567;
        user.xu = 2500;
        user.level = 7;
        user.vip = 3;
        GameManager.CurrentScene = scene;
        GameObject header = UnityEngine.Object.Instantiate(Resources.Load(Prefabs.USER_INFO) as GameObject);
        try
        {
            // Every assertion below reads the header as it stands after Settle returns.
            Game.Settle();
            UserInfoView view = header.GetComponent<UserInfoView>();
            Assert.Equal(name, view.txtName.text);
            // 1234567 is expected with comma group separators, as "1,234,567".
            Assert.Equal("1,234,567", view.txtMoney.text);
            Assert.Equal("2,500", view.txtXu.text);
            Assert.Equal("7", view.txtLevel.text);
            Assert.Equal("3", view.txtVip.text);
            Assert.NotNull(view.imgAvatar.texture);

            // Assert.Same requires the header to hold this exact texture object after the
            // dispatcher event, not a copy.
            Texture avatar = new Texture2D(2, 2);
            ManagerSingleton<EventDispatcher>.Instance.AvatarChange(avatar);
            Assert.Same(avatar, view.imgAvatar.texture);

            // The click's return value and the presence of ui_profile must both match the scene
            // case.
            Assert.Equal(opens, Game.Click("user_info"));
            Assert.Equal(opens, Game.Find("ui_profile") != null);
        }
        finally
        {
            UnityEngine.Object.Destroy(header);
        }
    }

    [Fact]
    public void BuyInNoticeShowsLimitsAndMoney()
    {
        Game.Open("ui_buy_money_joind");
        // The payload is three longs read in order as minimum, maximum and money. 10000 is
        // expected as "10,000".
        Gate.instance.sendNotification((uint)CommandList.MSG_SHOW_NOTICE, new object[] { 10000L, 500000L, 123456L });
        Assert.Equal("10,000", Shown.Text("ui_buy_money_joind/txtMin"));
        Assert.Equal("500,000", Shown.Text("ui_buy_money_joind/txtMax"));
        Assert.Equal("123,456", Shown.Text("ui_buy_money_joind/txtMoney"));
    }

    [Theory]
    [InlineData(SocialType.Facebook)]
    [InlineData(SocialType.Google)]
    public void SocialLoginReportsFailureThroughItsCallback(SocialType type)
    {
        // Nullable so that a callback that never runs, leaving null, is told apart from one that
        // reports false.
        bool? success = null;
        string token = null;
        Singleton<SocialManager>.Instance.Login(type, (ok, t) => { success = ok; token = t; });
        Game.Settle();
        Assert.Equal(false, success);
        Assert.Equal(string.Empty, token);
        Singleton<SocialManager>.Instance.Logout();
    }

    [Fact]
    public void AdvertisingIdRequestEndsInAFailedResult()
    {
        GP_AdvertisingIdLoadResult result = null;
        Action<GP_AdvertisingIdLoadResult> loaded = r => result = r;
        // Removed in finally so the static event keeps no handler from this test, even if the
        // request throws.
        GooglePlayUtils.ActionAdvertisingIdLoaded += loaded;
        try
        {
            SA_Singleton<GooglePlayUtils>.Instance.GetAdvertisingId();
            Game.Settle();
        }
        finally
        {
            GooglePlayUtils.ActionAdvertisingIdLoaded -= loaded;
        }
        // If the event was never raised, result is still null and this line fails with an
        // exception rather than an assertion.
        Assert.False(result.IsSucceeded);
        Assert.Equal(string.Empty, result.id);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "ANDROID")]
    [InlineData(RuntimePlatform.IPhonePlayer, "IOS")]
    [InlineData(RuntimePlatform.WindowsPlayer, "WINPHONE")]
    public void IPSettingNamesThePlatform(RuntimePlatform current, string name)
    {
        Application.platform = current;
        Assert.Equal(name, IPSetting.Instance.GetPlatform);
    }

    [Fact]
    public void AndroidPopupDismissalReportsClosedAndRemovesIt()
    {
        GameObject go = new GameObject("android_popup");
        AndroidDialogResult? result = null;
        go.AddComponent<BaseAndroidPopup>().ActionComplete += r => result = r;
        // Unity's overloaded == reports a destroyed object as null, so the last assertion checks
        // that dismissal destroyed the popup.
        go.SendMessage("onDismissed", string.Empty);
        Game.Settle();
        Assert.Equal(AndroidDialogResult.CLOSED, result);
        Assert.True(go == null);
    }

    [Theory]
    [InlineData("/img/help.png", true)]
    [InlineData(null, false)]
    public void WebViewShowsThePageOnceLoaded(string path, bool shown)
    {
        // A non-null path is appended to the base string returned by Game.Start() and must end
        // shown. Otherwise the view gets a loopback address on port 1, which the case expects
        // never to show.
        UIManager.Instance.OpenWebView(path != null ? Game.Start() + path : "https://127.0.0.1:1/help");
        Game.Settle();
        GameObject go = GameObject.Find("WebView");
        try
        {
            Assert.Equal(shown, go.GetComponent<UniWebView>().shown);
        }
        finally
        {
            UnityEngine.Object.Destroy(go);
        }
    }
}
