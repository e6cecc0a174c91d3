/*
 * Drives the invite-friend popup through the Host game driver. Two logins get two different codes,
 * and the guest confirms the owner's code. The share buttons open URLs, and the Facebook invite
 * and share answers are read from console output. Dispose closes the message dialogs and the
 * popup, so a failed assertion leaves no window open for the next test.
 */
using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

namespace Tests;

public class InviteTests : IDisposable
{
    public InviteTests() => Game.Start();

    public void Dispose() => Shown.CloseAll("ui_invite_friend");

    [Fact]
    public void InvitePopupShowsTheCodeConfirmsOneAndSendsTheInvite()
    {
        Game.Login("inv_owner");
        Game.Open("ui_invite_friend");
        // The owner's code is kept so the guest can enter it later. The popup is closed so that,
        // after the next login, reopening it shows the guest's own code.
        string ownerCode = Shown.Text("lblCode");
        Game.Close("ui_invite_friend");

        Game.Login("inv_guest");
        Game.Open("ui_invite_friend");
        string code = Shown.Text("lblCode");
        Assert.StartsWith("IV", code);
        Assert.NotEqual(ownerCode, code);

        Game.Click("btnConfirm");
        Assert.Equal("Mã code không được để trống!", Shown.Message());
        Game.Type("txtCode", ownerCode);
        Game.Click("btnConfirm");
        Assert.Equal("Cảm ơn bạn đã nhập mã mời của inv_owner!", Shown.Message());

        // Application.openedURLs keeps growing across the run, so only the entries added after
        // this count are taken, using GetRange over the tail.
        int opened = Application.openedURLs.Count;
        Game.Click("btnSMS");
        Game.Click("btnMail");
        Game.Click("btnLike");
        var urls = Application.openedURLs.GetRange(opened, Application.openedURLs.Count - opened);
        Assert.Equal(3, urls.Count);
        Assert.StartsWith("sms:", urls[0]);
        Assert.StartsWith("mailto:", urls[1]);
        Assert.Contains(code, urls[0]);
        Assert.Contains(code, urls[1]);
        Assert.Equal("https://www.facebook.com/example.fanpage", urls[2]);

        // The Facebook stand-in answers cancelled; the mediator logs the answer.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // Console output is captured only around the two clicks and restored in finally, so a
        // throwing click still leaves Console.Out as it was.
        Console.SetOut(log);
        try
        {
            Game.Click("btnInvite");
            Game.Click("btnShare");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("Invite cancelled", log.ToString());
        Assert.Contains("Share cancelled", log.ToString());
    }
}
