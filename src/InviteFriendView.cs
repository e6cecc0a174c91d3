/*
 * Drives the invite-friend popup. It registers an InviteFriendMediator under id 25u when created
 * and removes that id when destroyed. In between, each button either sends a numbered notification
 * through Gate or opens a page. Start sends two notifications before wiring the buttons, and
 * SetInviteCode is the public entry that puts a code on screen.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;

public class InviteFriendView : PopupBase
{
    public Button btnInvite;
    public Button btnSMS;
    public Button btnMail;
    public Button btnConfirm;
    public Button btnLike;
    public Button btnShare;
    public InputField txtCode;
    public Text lblCode;

    public override string uiName
    {
        get
        {
            return "ui_invite_friend";
        }
    }

    void Awake()
    {
        Utility.Utility.ChangeFrontInObject(gameObject);
    	// The 25u here must match the id removed in OnDestroy, or the mediator stays registered
    	// after the popup is gone.
    	Gate.instance.registerMediator(new InviteFriendMediator(this, 25u));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    	Gate.instance.removeMediator(25u);
    }

    public override void Start()
    {
        base.Start();
        Gate.instance.sendNotification(234u);
        Gate.instance.sendNotification(237u);

        btnInvite.onClick.AddListener(() => {
            Gate.instance.sendNotification(230u);
        });

        btnSMS.onClick.AddListener(() => {
            Gate.instance.sendNotification(232u);
        });

        btnMail.onClick.AddListener(() => {
            Gate.instance.sendNotification(233u);
        });

        btnLike.onClick.AddListener(() => {
            LikeFacebook();
        });

        btnShare.onClick.AddListener(() => {
            ShareFacebook();
        });

        // An empty field is caught here with a message, so notification 236u is only sent with
        // non-empty text.
        btnConfirm.onClick.AddListener(() => {
            if (string.IsNullOrEmpty(txtCode.text))
            {
                UIManager.Instance.ShowMessage("Mã code không được để trống!");
                return;
            }
            Gate.instance.sendNotification(236u, txtCode.text);
        });
    }

    public void SetInviteCode(string code)
    {
        List<string> colors = new List<string>(){
            "<color=black>{0}</color>",
            "<color=orange>{0}</color>",
            "<color=purple>{0}</color>",
            "<color=black>{0}</color>",
            "<color=black>{0}</color>"
        };
        // Null or empty input leaves lblCode showing whatever it showed before.
        if (!string.IsNullOrEmpty(code))
        {
            Utility.Utility.ShowDebugLog("Code:" + code);
            lblCode.text = code;
        }
    }

    public void LikeFacebook()
    {
        Application.OpenURL("https://www.facebook.com/example.fanpage");
    }

    public void ShareFacebook()
    {
        Gate.instance.sendNotification(231u);
    }
}
