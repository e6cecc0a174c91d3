/*
 * One row of a mail list. MessageView creates it, sets isOn, view and isNew, and fills it through
 * SetData. Clicking the row asks the server for the letter's detail. The reply is rebuilt into a
 * MessageModel and sent through Gate as SHOW_MESSAGE_CONTENT1 together with the name shown on the
 * row, which MessageMediator hands to MessageView.ShowDetailMessage.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

public class MessageItem : MonoBehaviour
{
	public Text txtUserName;
	public Text txtTitle;
	public Text txtDate;
    public Text txtContent;
    public Text txtIndex;
	public Button btnXoa;
	public GameObject contentMessage;
	public Sprite sprNormal;
	public Sprite sprShowDetail;
	public MessageModel messageModel;
	public bool isOn;
    public bool isNew;
    public MessageView view;

    // Use this for initialization
    void Awake()
	{
		Utility.Utility.ChangeFrontInObject(gameObject);
	}

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            GetMessageDetail();
        });
        if (btnXoa != null)
        {
            btnXoa.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
	{
		
	}

	/// <summary>
	/// Needs messageModel set by SetData first, since its msgid is sent as message_id along with
	/// the user's name and access token.
	/// </summary>
	public void GetMessageDetail()
	{
		Hashtable parameter = new Hashtable ();
		parameter.Add ("username", Singleton<GameManager>.Instance.userInfo.username);
		parameter.Add ("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
		parameter.Add ("message_id", messageModel.msgid);

		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_MESSAGE_DETAIL, null, ShowMessageDetail, parameter);
	}

	/// <summary>
	/// A successful reply without a DATA entry shows nothing; only a failed request shows the error
	/// text. "created_time", "body", "msgid" and "subject" are read unconditionally, while "to",
	/// "from" and "isRead" are optional, and isRead falls back to false.
	/// </summary>
	public void ShowMessageDetail(bool isDone, WWW response, IDictionary json)
	{
		if (isDone) {
			if (json.Contains (ServerWeb.DATA)) {
				Hashtable data = json [ServerWeb.DATA] as Hashtable;
				MessageModel msgModel = new MessageModel ();
                msgModel.created_time = Utility.Convert.StringToTime (data ["created_time"].ToString (),"vi-VN");
				msgModel.body = data ["body"].ToString ();
                if (data.ContainsKey("to"))
                {
                    msgModel.to = data["to"].ToString();
                }
                if (data.ContainsKey("from"))
                {
				    msgModel.from = data["from"].ToString();
                }

				msgModel.msgid = data ["msgid"].ToString ();
				msgModel.subject = data ["subject"].ToString ();
                if (data.ContainsKey("isRead"))
                {
                    msgModel.isRead = (bool)data["isRead"];
                }
                else
                {
                    msgModel.isRead = false;
                }
        		Utility.Utility.ShowDebugLog("asa");

				Gate.instance.sendNotification(NotificationID.SHOW_MESSAGE_CONTENT1, new object[]{ msgModel,txtUserName.text });
			}
		} else {
			UIManager.Instance.ShowMessage ("Có lỗi xảy ra. Vui lòng thử lại sau!");
		}
	}

	public void SetData(MessageModel model,int index)
    {
        // isOn picks which party is shown: the sender for received mail, or the recipient for sent
        // mail, where the delete button is also hidden.
        if (isOn)
        {
            txtUserName.text = model.from;
        }
        else
        {
            txtUserName.text = model.to;
            btnXoa.gameObject.SetActive(false);
        }
        txtDate.text = model.created_time.ToString();
        txtTitle.text = model.subject;
        // Only a still-unread letter with no "to" value gets the yellow name; every other letter
        // is marked read on the model.
        if(!model.isRead && string.IsNullOrEmpty(model.to))
        {
            txtUserName.color = Color.yellow;
            model.isRead = false;
        }
        else
        {
            model.isRead = true;
        }
        this.messageModel = model;
        if (!string.IsNullOrEmpty(model.body))
        {

            txtContent.text = model.body;
        }
        if (txtIndex != null)
            txtIndex.text = index + string.Empty;
        // Alternate rows lose their background. addMessageItem numbers from 1, so rows 1, 3 and 5
        // get alpha 0 while rows 2 and 4 keep the image colour. Calls with index 0 leave the alpha
        // as it is.
        if(index%2 == 1)
        {
            Image img = GetComponent<Image>();
            Color clr = img.color;
            clr.a = 0;
            img.color = clr;
        }
    }
}
