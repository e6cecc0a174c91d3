/*
 * Shown reads the host's screen. It gets a label's text by path, reads a dialog's message and then
 * closes it, and returns the texts of a grid's active rows. MailboxTests drives the mail window.
 * One user's letter reaches another user's inbox, where it is opened, answered and deleted. The
 * file also covers compose and feedback checks, requests that fail against an unreachable base
 * URL, and a detail reply without its optional keys. Dispose resets the server base URL before
 * closing windows, because one test points ServerWeb at DOWN.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

/// <summary>
/// What the host's screen shows; dialogs are read and closed as a player would.
/// </summary>
static class Shown
{
    public static string Text(string path) => Game.Find(path).GetComponent<Text>().text;

    /// <summary>
    /// Each call takes one dialog: it reads txtMessage under that window and then closes it, so the
    /// next message check needs a new dialog.
    /// </summary>
    public static string Message(string window = "ui_message")
    {
        string text = Text(window + "/txtMessage");
        Game.Close(window);
        return text;
    }

    // The texts of each active row under path, one string a row.
    public static List<string> Rows(string path)
    {
        var rows = new List<string>();
        Transform grid = Game.Find(path).transform;
        for (int i = 0; i < grid.childCount; i++)
        {
            if (grid.GetChild(i).gameObject.activeSelf)
            {
                // A row's Text components are joined with single spaces in GetComponentsInChildren
                // order. A row with labels mail_binh and Chao reads "mail_binh Chao …", which the
                // StartsWith checks depend on.
                rows.Add(string.Join(" ", Array.ConvertAll(grid.GetChild(i).GetComponentsInChildren<Text>(), t => t.text)));
            }
        }
        return rows;
    }

    public static void CloseAll(params string[] windows)
    {
        // The three shared dialogs are closed on every call, whatever windows the caller names, so
        // a leftover message or confirm box does not carry into the next test.
        foreach (string w in new[] { "ui_message", "ui_message_warning", "ui_confirm" })
        {
            Game.Close(w);
        }
        foreach (string w in windows)
        {
            Game.Close(w);
        }
    }
}

public class MailboxTests : IDisposable
{
    /// <summary>
    /// Port 1 on the loopback address gives a base URL that no server answers, so every request
    /// made against it fails.
    /// </summary>
    const string DOWN = "https://127.0.0.1:1";

    public MailboxTests() => Game.Start();

    public void Dispose()
    {
        // The return value of Game.Start is used as the live base URL, so passing it here undoes
        // an earlier setUrlBase(DOWN).
        ServerWeb.setUrlBase(Game.Start());
        Shown.CloseAll("ui_mail");
    }

    static void Compose(string to, string subject, string content)
    {
        Game.Type("input_to_user", to);
        Game.Type("input_subject", subject);
        Game.Type("input_content", content);
    }

    [Fact]
    public void LetterGoesFromWriterToReaderWhoRepliesAndDeletes()
    {
        Game.Login("mail_an");
        Game.Open("ui_mail");
        Assert.True(Game.Click("panelGuiThu"));
        Compose("mail_binh", "Chao", "Hen gap o ban Xoc Dia");
        Assert.True(Game.Click("btnSend"));
        Assert.Equal("Gửi thư thành công!", Shown.Message());
        // The letter just sent must appear as the first active outgoing row, starting with the
        // recipient and then the subject.
        Assert.StartsWith("mail_binh Chao", Shown.Rows("tabThuDi/objAllOutGoingMessage")[0]);
        Game.Close("ui_mail");

        Game.Login("mail_binh");
        Game.Open("ui_mail");
        Assert.StartsWith("mail_an Chao", Shown.Rows("tabThuDen/objAllOnGoingMessage")[0]);
        Assert.True(Game.Click("message"));
        Assert.Equal("mail_an", Shown.Text("objContentMessage/txtUser"));
        Assert.Equal("Hen gap o ban Xoc Dia", Shown.Text("objContentMessage/txtContent"));
        Assert.True(Game.Click("btnTraloi"));
        // Replying moves to the compose tab and fills the recipient field with the sender of the
        // open letter.
        Assert.Equal("mail_an", Game.Find("tabGuiThu/input_to_user").GetComponent<InputField>().text);

        Game.Click("panelThuDen");
        Game.Click("message");
        Assert.True(Game.Click("btnXoa"));
        Assert.Equal("Bạn có muốn xóa thư này?", Shown.Text("ui_confirm/txtMessage"));
        Assert.True(Game.Click("ui_confirm/btnOK"));
        Game.Click("btnQuayLai");
        // After the delete is confirmed and the view goes back, the inbox has no active rows left.
        Assert.Empty(Shown.Rows("tabThuDen/objAllOnGoingMessage"));
    }

    [Theory]
    [InlineData("", "Chao", "Noi dung", "Hãy nhập tên người nhận!")]
    [InlineData("mail_x", "", "Noi dung", "Hãy nhập tiêu đề thư!")]
    [InlineData("mail_x", "Chao", "", "Hãy nhập nội dung thư!")]
    [InlineData("mail_self", "Chao", "Noi dung", "Không thể gửi thư cho chính mình!")]
    public void ComposeChecksAnswerWithTheirMessageAndSendNothing(string to, string subject, string content, string expected)
    {
        Game.Login("mail_self");
        Game.Open("ui_mail");
        Game.Click("panelGuiThu");
        Compose(to, subject, content);
        Game.Click("btnSend");
        Assert.Equal(expected, Shown.Message());
        // The compose tab still exists after each refusal, which shows that a failed check keeps
        // the form open.
        Assert.NotNull(Game.Find("tabGuiThu"));
    }

    [Theory]
    [InlineData("", "", "ui_message_warning", "Bạn chưa nhập Tiêu Đề thư!")]
    [InlineData("Gop y", "", "ui_message_warning", "Bạn chưa nhập nội dung thư!")]
    [InlineData("Gop y", "Ban choi hay", "ui_message", "Cảm ơn bạn đã góp ý!")]
    public void FeedbackChecksItsFieldsAndThanksOnStatus1(string title, string body, string window, string expected)
    {
        Game.Login("mail_feedback");
        Game.Open("ui_mail");
        Game.Click("panelHotro");
        Game.Type("inputTieuDe", title);
        Game.Type("inputNoiDung", body);
        Game.Click("btnSendToAdmin");
        Assert.Equal(expected, Shown.Message(window));
    }

    // Each request fails against a server that is down and answers with its own message.
    [Theory]
    [InlineData("panelThuDi", "panelThuDen", "Có lỗi xảy ra. Vui lòng thử lại sau!")]
    [InlineData("panelThuDi", "message", "Có lỗi xảy ra. Vui lòng thử lại sau!")]
    [InlineData("panelGuiThu", "btnSend", "Gửi thất bại!")]
    [InlineData("panelHotro", "btnSendToAdmin", "Kết nối tới máy chủ thất bại!")]
    public void FailedRequestsAnswerWithTheirMessage(string tab, string action, string expected)
    {
        Game.Login("mail_down");
        Game.Open("ui_mail");
        // One real send is made first so the outgoing list has a "message" row to click. Then both
        // the compose and feedback fields are filled, so whichever action is chosen passes the
        // local checks and reaches the network.
        Game.Click("panelGuiThu");
        Compose("mail_down_to", "Chao", "Noi dung");
        Game.Click("btnSend");
        Shown.Message();
        Game.Click(tab);
        Compose("mail_down_to", "Chao", "Noi dung");
        Game.Type("inputTieuDe", "Gop y");
        Game.Type("inputNoiDung", "Noi dung");

        // Only this switch makes the chosen action fail. Every earlier step ran against the
        // working server.
        ServerWeb.setUrlBase(DOWN);
        Assert.True(Game.Click(action));
        Assert.Equal(expected, Shown.Message());
    }

    // A detail reply may lack the optional from/to/isRead keys.
    [Fact]
    public void DetailReplyWithMissingKeys()
    {
        Game.Login("mail_keys");
        Game.Open("ui_mail");
        Game.Click("panelGuiThu");
        Compose("mail_keys_to", "Chao", "Noi dung");
        Game.Click("btnSend");
        Shown.Message();
        // The row comes from the letter just sent. The reply passed to ShowMessageDetail has no
        // from, to or isRead keys, yet the user label still shows the row's recipient,
        // mail_keys_to.
        MessageItem row = Game.Find("message").GetComponent<MessageItem>();
        var data = new Hashtable { { "msgid", "1" }, { "subject", "Chao" }, { "created_time", "05/03/2024 14:30:00" }, { "body", "Than bai" } };
        row.ShowMessageDetail(true, null, new Hashtable { { "status", 1 }, { "data", data } });
        Assert.Equal("mail_keys_to", Shown.Text("objContentMessage/txtUser"));
        Assert.Equal("Than bai", Shown.Text("objContentMessage/txtContent"));
    }
}
