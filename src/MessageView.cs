/*
 * The mail popup. Four tab buttons switch between inbox, sent list, compose form and support
 * panel, each shown by SetPanel as one entry of ui (indices 0 to 3). Requests go out as Gate
 * notifications that MessageMediator passes to MessageManager, and server results come back
 * through the mediator into SetAllOnMessage, SetAllOutMessage, ShowDetailMessage and
 * ShowResultSendMessage. Rows are MessageItem instances kept in two msgid-keyed tables, the inbox
 * one on MessageManager and the sent one here, while arrOnMessage keeps the raw inbox entries.
 * Deleting goes through a confirmation dialog whose answer arrives on an EventDispatcher event.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MessageView : PopupBase
{
    public Button panelThuDen;
    public Button panelThuDi;
    public Button panelGuiThu;
    public Button btnSend;
    public Button btnSearchFriend;
    public Button panelHotro;
    public Button btnHuongDan;
    public Button btnTraloi;
    public Button btnXoa;
    public Button btnQuayLai;
    public Button btnEmailHoTro;

    public GameObject objAllOnGoingMessage;
    public GameObject objAllOutGoingMessage;
    public GameObject messageItemPrefab;
    public GameObject currentButton;
    public GameObject loading;
    public GameObject objContentMessage;
    public GameObject currentUI;
    public Text txtUser;
    public Text txtTitle;
    public Text txtContent;
    public Text txtDate;
    public InputField input_to_user;
    public InputField input_subject;
    public InputField input_content;
    public GameObject[] ui;

    /// <summary>
    /// Maps each msgid to the MessageItem of its sent-mail row; reset in Start and rebuilt by
    /// SetAllOutMessage.
    /// </summary>
    public Hashtable listOutMessage;

    public Text txtPhone;
    public Text txtFanpage;
    public Button btnSendToAdmin;
    public Button btnGo;
    public InputField inputTieuDe;
    public InputField inputNoiDung;
    public override string uiName
    {
        get
        {
            return "ui_mail";
        }
    }

    /// <summary>
    /// The raw inbox entries, one Hashtable per letter, last set by SetAllOnMessage.
    /// ShowDetailMessage marks entries read here, and a confirmed delete removes its entry.
    /// </summary>
    ArrayList arrOnMessage;
    /// <summary>
    /// Hold the listeners last added to btnTraloi and btnXoa, so the next ShowDetailMessage can
    /// remove exactly those.
    /// </summary>
    UnityEngine.Events.UnityAction replyShownMessage;
    UnityEngine.Events.UnityAction deleteShownMessage;
    /// <summary>
    /// When set, Start skips the initial inbox fetch.
    /// </summary>
    public bool not_load_message;

    void Awake()
    {
        Utility.Utility.ChangeFrontInObject(gameObject);
        // Registered under MessageMediator's default id, which OnDestroy removes again.
        Gate.instance.registerMediator(new MessageMediator(this));
    }

    public override void Start()
    {
        base.Start();
        panelThuDen.onClick.AddListener(delegate
        {
            GetOnMessage();
        });
        panelThuDi.onClick.AddListener(delegate
        {
            GetSentMessage();
        });
        panelGuiThu.onClick.AddListener(delegate
        {
            ShowUiGuiThu(string.Empty, string.Empty, string.Empty);
        });
        panelHotro.onClick.AddListener(delegate
        {
            ShowHoTro();
        });

        btnSend.onClick.AddListener(delegate
        {
            SendMessage();
        });
        btnSearchFriend.onClick.AddListener(delegate
        {
            UIManager.Instance.openWindow("ui_buddy");
        });

        // Both row tables start empty each time the popup starts, before the first list arrives.
        ManagerSingleton<MessageManager>.Instance.listOnMessage = new Hashtable();
        listOutMessage = new Hashtable();

        if (!not_load_message)
        {
            GetOnMessage();
        }
        // Subscribed here and unsubscribed in OnDestroy; without the removal, a destroyed view
        // would still receive confirmation answers.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDeleteConfirmMessage;
        // Spins the loading object endlessly around z; it stays visible until SetAllOnMessage or
        // ShowUiGuiThu hides it.
        iTween.RotateBy(loading, iTween.Hash("z", 360, "speed", 20f, "looptype", "loop"));
        // Back from a letter's detail: hides the detail panel and reshows the panel that
        // ShowDetailMessage recorded as currentUI.
        btnQuayLai.onClick.AddListener(delegate
        {
            objContentMessage.SetActive(false);
            currentUI.SetActive(true);
        });

        // contact
        txtFanpage.text = Singleton<GameManager>.Instance.contact.fb_page;
        txtPhone.text = Singleton<GameManager>.Instance.contact.mobile;
        btnGo.onClick.AddListener(delegate
        {
            Application.OpenURL(Singleton<GameManager>.Instance.contact.fb_page);
        });
        btnSendToAdmin.onClick.AddListener(delegate
        {
            OnClickSendFeedBack();
        });

        // With no fan page address, the button that would open it is hidden.
        if (string.IsNullOrEmpty(Singleton<GameManager>.Instance.contact.fb_page))
        {
            btnGo.gameObject.SetActive(false);
        }
        Utility.Utility.ShowDebugLog(!Singleton<GameManager>.Instance.afb);
        // The support email button is shown only while GameManager.afb is false.
        btnEmailHoTro.gameObject.SetActive(!Singleton<GameManager>.Instance.afb);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.sendNotification(270u);
        Gate.instance.removeMediator(21u);
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDeleteConfirmMessage;
    }

    private void GetOnMessage()
    {
        SetPanel(panelThuDen, 0);
        Gate.instance.sendNotification(NotificationID.GET_ONGOING_MESSAGE);
    }

    private void GetSentMessage()
    {
        SetPanel(panelThuDi, 1);
        Gate.instance.sendNotification(NotificationID.GET_SENT_MESSAGE);
    }

    private void DeleteMessage()
    {
    }

    private void SetPanel(Button parent, int show_ui)
    {
        // The highlight object currentButton moves under the chosen tab, copies that tab's "Text"
        // label and is recentred on x and z, keeping its y.
        currentButton.transform.SetParent(parent.transform);
        string s = parent.transform.FindChild("Text").GetComponent<Text>().text;
        currentButton.transform.FindChild("Text").GetComponent<Text>().text = s;
        currentButton.transform.localPosition = new Vector3(0f, currentButton.transform.localPosition.y, 0f);
        // Exactly one entry of ui stays active. With show_ui 2, only ui[2] is shown and 0, 1 and 3
        // are hidden; an out-of-range show_ui hides them all.
        for (int i = 0; i < ui.Length; i++)
        {
            if (i == show_ui)
            {
                ui[i].SetActive(true);
            }
            else
            {
                ui[i].SetActive(false);
            }
        }
        // Switching tab always closes an open letter.
        objContentMessage.SetActive(false);

    }

    private void SendMessage()
    {
        string[] sendmsg_param = new string[4];
        // Checks run in order: recipient, subject, body, then sending to oneself. The first
        // failure shows its message and stops, so nothing is sent unless all pass.
        if (string.IsNullOrEmpty(input_to_user.text))
        {
            UIManager.Instance.ShowMessage("Hãy nhập tên người nhận!");
            return;
        }

        if (string.IsNullOrEmpty(input_subject.text))
        {
            UIManager.Instance.ShowMessage("Hãy nhập tiêu đề thư!");
            return;
        }
        if (string.IsNullOrEmpty(input_content.text))
        {
            UIManager.Instance.ShowMessage("Hãy nhập nội dung thư!");
            return;
        }

        if (input_to_user.text.Equals(Singleton<GameManager>.Instance.userInfo.username))
        {
            UIManager.Instance.ShowMessage("Không thể gửi thư cho chính mình!");
            return;
        }
        // The index order must match MessageMediator's unpacking into MessageManager.SendMessage:
        // sender, recipient, subject, body.
        sendmsg_param[0] = Singleton<GameManager>.Instance.userInfo.username;
        sendmsg_param[1] = input_to_user.text;
        sendmsg_param[2] = input_subject.text;
        sendmsg_param[3] = input_content.text;

        Gate.instance.sendNotification(NotificationID.SEND_MESSAGE, sendmsg_param);
    }

    public void ShowUiGuiThu(string username, string subject, string content)
    {
        // Only non-empty arguments overwrite a field, so a reply that passes just the username
        // keeps any subject and body already typed.
        if(!string.Empty.Equals(username))
        {
            input_to_user.text = username;
        }
        if(!string.Empty.Equals(subject))
        {
            input_subject.text = subject;
        }
        if (!string.Empty.Equals(content))
        {
            input_content.text = content;
        }
        loading.SetActive(false);
        btnSend.gameObject.SetActive(true);
        SetPanel(panelGuiThu, 2);
    }

    public void ShowDetailMessage(MessageModel messageModel)
    {
        // Inbox rows are searched first, and a msgid in neither table does nothing. The found row
        // is redrawn with index 0, which leaves its background alpha alone. It then refetches its
        // detail, so the detail panel is finally shown through MessageItem.ShowMessageDetail.
        if (ManagerSingleton<MessageManager>.Instance.listOnMessage.ContainsKey(messageModel.msgid))
        {
            MessageItem item = (MessageItem)ManagerSingleton<MessageManager>.Instance.listOnMessage[messageModel.msgid];
            item.SetData(messageModel, 0);

            // Get message item detail
            item.GetMessageDetail();
            item.messageModel.isRead = true;

            foreach (object obj in arrOnMessage)
            {
                Hashtable ht = (Hashtable)obj;
                // Records the read state in the raw inbox entry, but only by adding the key; an
                // entry that already has "isRead" keeps its value.
                if (ht.ContainsKey("msgid") && messageModel.msgid.Equals(ht["msgid"].ToString()))
                {
                    if (!ht.Contains("isRead"))
                    {
                        ht.Add("isRead", true);
                    }
                    break;
                }
            }
        }
        else if (listOutMessage.ContainsKey(messageModel.msgid))
        {
            MessageItem item = (MessageItem)listOutMessage[messageModel.msgid];
            item.SetData(messageModel, 0);

            // Get message item detail
            item.GetMessageDetail();
            item.messageModel.isRead = true;
        }
    }

    public void ShowResultSendMessage(bool isDone)
    {
        // On success the form is cleared and the sent list reloaded, which also switches to that
        // tab.
        if (isDone)
        {
            input_to_user.text = string.Empty;
            input_subject.text = string.Empty;
            input_content.text = string.Empty;
            GetSentMessage();
        }
        else
        {
            UIManager.Instance.ShowMessage("Gửi thất bại!");
        }
    }

    /// <summary>
    /// Builds one MessageModel and one row per server entry, numbering rows from 1. "created_time",
    /// "msgid" and "subject" are required, while "to", "from" and "isRead" are optional. Rows are
    /// parented under allMessage with scale reset to 1. A repeated msgid still gets a row, but the
    /// table keeps the first row for that id.
    /// </summary>
    private void addMessageItem(ArrayList messages, bool isOnMessage, GameObject allMessage, Hashtable has, bool isNew)
    {
        int index = 0;
        foreach (object obj in messages)
        {
            index++;
            Hashtable ht = (Hashtable)obj;
            MessageModel messModel = new MessageModel();
            messModel.created_time = Utility.Convert.StringToTime(ht["created_time"].ToString(), "vi-VN");
            if (ht.ContainsKey("to"))
            {
                messModel.to = ht["to"].ToString();
            }
            if (ht.ContainsKey("from"))
            {
                messModel.from = ht["from"].ToString();
            }

            messModel.msgid = ht["msgid"].ToString();
            messModel.subject = ht["subject"].ToString();
            if (ht.ContainsKey("isRead"))
            {
                messModel.isRead = (bool)ht["isRead"];
            }
            else
            {
                messModel.isRead = false;
            }

            GameObject go = Instantiate(messageItemPrefab);
            MessageItem item = go.GetComponent<MessageItem>();
            item.isOn = isOnMessage;
            item.view = this;
            item.isNew = isNew;
            item.SetData(messModel, index);
            go.transform.SetParent(allMessage.transform);
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            if (!has.ContainsKey(messModel.msgid))
            {
                has.Add(messModel.msgid, item);
            }
        }
    }

    public void SetAllOnMessage(ArrayList messages)
    {
        loading.SetActive(false);
        string data = string.Empty;

        // Children are destroyed from the last index down and the inbox table is cleared, so the
        // list is rebuilt from scratch on every call.
        for (int i = objAllOnGoingMessage.transform.childCount - 1; i >= 0; i--)
        {
            GameObject go = objAllOnGoingMessage.transform.GetChild(i).gameObject;
            Destroy(go);
        }
        ManagerSingleton<MessageManager>.Instance.listOnMessage.Clear();
        arrOnMessage = null;
        if (messages == null)
        {
            messages = new ArrayList();
        }

        if (messages.Count > 0)
        {
            addMessageItem(messages, true, objAllOnGoingMessage, ManagerSingleton<MessageManager>.Instance.listOnMessage, true);
        }

        if ("null".Equals(data))
        {
            data = string.Empty;
        }

        if (!string.IsNullOrEmpty(data))
        {
            arrOnMessage = (ArrayList)JSON.JsonDecode(data);
            if (arrOnMessage.Count > 0)
                addMessageItem(arrOnMessage, true, objAllOnGoingMessage, ManagerSingleton<MessageManager>.Instance.listOnMessage, false);
        }

        if (arrOnMessage != null)
        {
            messages.AddRange(arrOnMessage);
        }
        // arrOnMessage ends up as the same list whose entries were just turned into rows, so later
        // read-marking and deletions work on these Hashtables.
        arrOnMessage = messages;
    }

    public void SetAllOutMessage(ArrayList messages)
    {
        // A null or empty result leaves the previous sent rows on screen; only a non-empty list
        // clears and rebuilds them.
        if (messages != null && messages.Count > 0)
        {
            for (int i = objAllOutGoingMessage.transform.childCount - 1; i >= 0; i--)
            {
                GameObject go = objAllOutGoingMessage.transform.GetChild(i).gameObject;
                Destroy(go);
            }
            listOutMessage.Clear();
            addMessageItem(messages, false, objAllOutGoingMessage, listOutMessage, false);
        }
    }

    public void DelleteOnMessage(string msgid)
    {
        // The id is parked on MessageManager because the confirm answer arrives later in
        // OnDeleteConfirmMessage, which receives only the dialog type.
        ManagerSingleton<MessageManager>.Instance.deleteMsgId = msgid;
        UIManager.Instance.ShowConfirm(eDialogSureType.eXoaMail, "Bạn có muốn xóa thư này?");
    }

    private void OnDeleteConfirmMessage(eDialogSureType type)
    {

        // Answers for other dialog types, or with no pending id, are ignored. Otherwise the row is
        // removed from the table and destroyed, and its raw entry is dropped from arrOnMessage.
        // The break right after Remove stops the foreach before it touches the changed list again.
        if (type == eDialogSureType.eXoaMail && ManagerSingleton<MessageManager>.Instance.deleteMsgId != null)
        {
            MessageItem item = (MessageItem)ManagerSingleton<MessageManager>.Instance.listOnMessage[ManagerSingleton<MessageManager>.Instance.deleteMsgId];
            ManagerSingleton<MessageManager>.Instance.listOnMessage.Remove(ManagerSingleton<MessageManager>.Instance.deleteMsgId);
            if (item != null)
            {
                Destroy(item.gameObject);
                //delete item in arr
                foreach (object obj in arrOnMessage)
                {
                    Hashtable ht = (Hashtable)obj;
                    if (ht.ContainsKey("msgid") && ManagerSingleton<MessageManager>.Instance.deleteMsgId.Equals(ht["msgid"].ToString()))
                    {
                        arrOnMessage.Remove(obj);
                        break;
                    }
                }
            }
        }
    }

    public void ShowDetailMessage(MessageModel messageModel, string username)
    {
        if (messageModel != null)
        {
            // Remembers the active panel so the back button can return to it; if none is active,
            // currentUI keeps its previous value.
            for (int i = 0; i < ui.Length; i++)
            {
                if (ui[i].activeSelf)
                {
                    currentUI = ui[i];
                }
                ui[i].SetActive(false);
            }
            objContentMessage.SetActive(true);
            txtUser.text = username;
            txtContent.text = messageModel.body;
            txtTitle.text = messageModel.subject;
            txtDate.text = messageModel.created_time.ToString();
            // Only the shown letter's reply and delete stay on btnTraloi and btnXoa.
            btnTraloi.onClick.RemoveListener(replyShownMessage);
            // The delegates capture this call's username and model, so reply and delete act on the
            // letter now shown.
            replyShownMessage = delegate
            {
                ShowUiGuiThu(username, string.Empty, string.Empty);
            };
            btnTraloi.onClick.AddListener(replyShownMessage);
            btnXoa.onClick.RemoveListener(deleteShownMessage);
            deleteShownMessage = delegate
            {
                Gate.instance.sendNotification(NotificationID.DELETE_MESSAGE, messageModel.msgid);
            };
            btnXoa.onClick.AddListener(deleteShownMessage);
        }
    }


    public void ShowHoTro()
    {
        SetPanel(panelHotro, 3);
    }

    private void OnClickSendFeedBack()
    {
        // An empty title is checked before empty content; either one stops with a warning.
        if (inputTieuDe.text.Length <= 0)
        {
            UIManager.Instance.ShowWarning("Bạn chưa nhập Tiêu Đề thư!");
            return;
        }

        if (inputNoiDung.text.Length <= 0)
        {
            UIManager.Instance.ShowWarning("Bạn chưa nhập nội dung thư!");
            return;
        }

        WWWForm form = new WWWForm();
        form.AddField("username", Singleton<GameManager>.Instance.userInfo.username);
        form.AddField("subject", inputTieuDe.text);
        form.AddField("content", inputNoiDung.text);
        form.AddField("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);

        // The wait overlay shown here is closed first thing in OnAuthentication, on success and
        // failure alike.
        UIManager.Instance.showWaitting(string.Empty);
        ServerWeb.HttpSimpleAuthentication(ServerWeb.URL_SEND_FIELDBACK, form, OnAuthentication);
    }

    private void OnAuthentication(bool isDone, WWW response, IDictionary json)
    {
        UIManager.Instance.closeWaitting();
        if (isDone)
        {
            if (json.Contains(ServerWeb.STATUS))
            {
                // Only a STATUS of 1 counts as success and clears the inputs; any other value
                // shows the server's MSG or a default text. A reply without STATUS changes nothing
                // beyond closing the wait overlay.
                if (int.Parse(json[ServerWeb.STATUS].ToString()) == 1)
                {
                    UIManager.Instance.ShowMessage("Cảm ơn bạn đã góp ý!");
                    inputTieuDe.text = string.Empty;
                    inputNoiDung.text = string.Empty;
                }
                else
                {

                    string msg = "Không thành công";
                    if (json.Contains(ServerWeb.MSG))
                    {
                        msg = json[ServerWeb.MSG].ToString();
                    }
                    UIManager.Instance.ShowMessage(msg);
                    Utility.Utility.ShowDebugLog("Error authen:" + msg);
                }
            }
        }
        else
        {
            UIManager.Instance.ShowMessage("Kết nối tới máy chủ thất bại!");
        }
    }
}
