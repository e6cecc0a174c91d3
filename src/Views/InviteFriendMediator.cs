/*
 * Answers the invite popup's notifications. 237 fetches the invite text and link from the web
 * server into two fields, which the Facebook request, Facebook share, SMS and mail cases later
 * send. 234 fetches the user's own code for the view, and 236 posts a friend's code and shows the
 * server's reply. Facebook callbacks end in OnFacebookResult, which shows errors and logs the
 * rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;
using MVC.entrance.gate;
using MVC.interfaces;

/// <summary>
/// Invite popup actions: Facebook invite and share, SMS and mail with the invite content, the
/// user's invite code and confirming a friend's code.
/// </summary>
public class InviteFriendMediator : ViewMediator
{
    private const string TITLE = "Mời bạn chơi game";

    /// <summary>
    /// Filled by 237; invite, SMS and mail send it, so they carry nothing before it arrives.
    /// </summary>
    private string inviteContent = string.Empty;
    private string inviteLink = string.Empty;

    public InviteFriendMediator(InviteFriendView view, uint id = 25) : base(id, view)
    {
    }

    public override IList<uint> listReferNotification()
    {
        // Only ids in this list reach handleNotification, so a new case needs its id here too.
        return new List<uint>() { 230, 231, 232, 233, 234, 236, 237 };
    }

    public override void handleNotification(INotification notification)
    {
        // Nothing happens once the view is gone or is not an InviteFriendView.
        InviteFriendView view = _viewComponent as InviteFriendView;
        if (view == null)
        {
            return;
        }
        UserInfo user = Singleton<GameManager>.Instance.userInfo;
        switch (notification.notifyId)
        {
            case 230:
                FB.AppRequest(inviteContent, TITLE, delegate(IAppRequestResult result) { OnFacebookResult("Invite", result); });
                break;
            case 231:
                // An empty link passes null instead of a Uri, since new Uri("") would throw.
                FB.ShareLink(string.IsNullOrEmpty(inviteLink) ? null : new Uri(inviteLink), TITLE, inviteContent, delegate(IShareResult result) { OnFacebookResult("Share", result); });
                break;
            case 232:
                // Escaping keeps spaces and other characters intact inside the sms: and mailto:
                // links.
                Application.OpenURL("sms:?body=" + WWW.EscapeURL(inviteContent));
                break;
            case 233:
                Application.OpenURL("mailto:?subject=" + WWW.EscapeURL(TITLE) + "&body=" + WWW.EscapeURL(inviteContent));
                break;
            case 234:
                Hashtable codePara = new Hashtable();
                codePara.Add("username", user.username);
                codePara.Add("accesstoken", user.accessToken);
                ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_INVITECODE, null, (bool isDone, WWW response, IDictionary json) => {
                    // Only a reply whose data table holds code reaches the view; failures show
                    // nothing.
                    Hashtable data = isDone && json != null ? json[ServerWeb.DATA] as Hashtable : null;
                    if (data != null && data.ContainsKey("code"))
                    {
                        view.SetInviteCode(data["code"].ToString());
                    }
                }, codePara);
                break;
            case 236:
                WWWForm form = new WWWForm();
                form.AddField("username", user.username);
                form.AddField("accesstoken", user.accessToken);
                // The body must be a string; any other type makes this cast throw.
                form.AddField("code", (string)notification.body);
                ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_CONFIRM_INVITE_CODE, form, (bool isDone, WWW response, IDictionary json) => {
                    // A failed request shows a fixed connection message; a reply without msg shows
                    // nothing.
                    if (!isDone)
                    {
                        UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
                    }
                    else if (json != null && json.Contains(ServerWeb.MSG))
                    {
                        UIManager.Instance.ShowMessage(json[ServerWeb.MSG].ToString());
                    }
                });
                break;
            case 237:
                Hashtable contentPara = new Hashtable();
                contentPara.Add("username", user.username);
                ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_GET_INVITE_CONTENT, null, (bool isDone, WWW response, IDictionary json) => {
                    Hashtable data = isDone && json != null ? json[ServerWeb.DATA] as Hashtable : null;
                    if (data != null)
                    {
                        // Missing keys become empty strings, so a later share goes without a link.
                        inviteContent = data.ContainsKey("content") ? data["content"].ToString() : string.Empty;
                        inviteLink = data.ContainsKey("link") ? data["link"].ToString() : string.Empty;
                    }
                }, contentPara);
                break;
        }
    }

    private void OnFacebookResult(string action, IResult result)
    {
        // Errors reach the user; a cancel or success only goes to the debug log, as in "Share
        // cancelled" or "Invite: " followed by the raw result.
        if (!string.IsNullOrEmpty(result.Error))
        {
            UIManager.Instance.ShowMessage(result.Error);
        }
        else
        {
            Utility.Utility.ShowDebugLog(action + (result.Cancelled ? " cancelled" : ": " + result.RawResult));
        }
    }
}
