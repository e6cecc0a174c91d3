/*
 * Wraps the mail web calls. Each public method builds its request with the current user's name and
 * access token and calls ServerWeb.HttpSimpleAuthentication. Its private callback then passes the
 * result on as a Gate notification, which MessageMediator routes to MessageView. List and detail
 * results arrive as raw DATA values, and a failed list request shows an error message. The view
 * fills listOnMessage with msgid-to-MessageItem entries and sets deleteMsgId before asking for a
 * delete confirmation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

public class MessageManager : ManagerSingleton<MessageManager>
{
	/// <summary>
	/// Set by MessageView.DelleteOnMessage and read again when the delete confirmation comes back.
	/// </summary>
	public string deleteMsgId;
    public Hashtable listOnMessage;
    
	public void GetOnMessage()
	{
		Hashtable parameter = new Hashtable ();
		parameter.Add ("username", Singleton<GameManager>.Instance.userInfo.username);
		parameter.Add ("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
		// The inbox and sent lists use the same URL and differ only in this "type" value:
		// "ongoing" here and "outgoing" in GetOutMessage.
		parameter.Add ("type", "ongoing");

		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_MESSAGE, null, OnGetOnMessage, parameter);
	}

	private void OnGetOnMessage(bool isDone, WWW response, IDictionary json)
	{
		if (isDone) {
			if (json.Contains (ServerWeb.DATA)) {
				// The DATA value is passed on as an ArrayList; any other type arrives as null,
				// which SetAllOnMessage turns into an empty list.
				ArrayList data = json [ServerWeb.DATA] as ArrayList;
				Gate.instance.sendNotification (NotificationID.SHOW_ALLONMESSAGE, data);
			}
		} else {
			UIManager.Instance.ShowMessage ("Có lỗi xảy ra. Vui lòng thử lại sau!");
		}
	}

	public void GetOutMessage()
	{
		Hashtable parameter = new Hashtable ();
		parameter.Add ("username", Singleton<GameManager>.Instance.userInfo.username);
		parameter.Add ("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);
		parameter.Add ("type", "outgoing");
        ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_MESSAGE, null, OnGetOutMessage, parameter);
	}

	private void OnGetOutMessage(bool isDone, WWW response, IDictionary json)
	{
		if (isDone) {
			if (json.Contains (ServerWeb.DATA)) {
				ArrayList data = json [ServerWeb.DATA] as ArrayList;
				Gate.instance.sendNotification (NotificationID.SHOW_ALLOUTMESSAGE, data);
			} 
		} else {
			UIManager.Instance.ShowMessage ("Có lỗi xảy ra. Vui lòng thử lại sau!");
		}
	}

	public void SendMessage(string from_user,string to_user,string subject,string body)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("from_user", from_user);
		form.AddField ("to_user", to_user);
		form.AddField ("subject", subject);
		form.AddField ("body", body);
		form.AddField ("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);

		// Sending posts a form, unlike the fetches, which pass a null form and a parameter table
		// instead.
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_MESSAGE, form, OnSendMessageCallBack);
	}

	private void OnSendMessageCallBack(bool isDone, WWW response, IDictionary json)
	{
		if (isDone) {
			if (json.Contains (ServerWeb.MSG)) {
				string msg = json [ServerWeb.MSG].ToString ();
				UIManager.Instance.ShowMessage (msg);
			}
		} 

		// Sent whether or not the request succeeded, so the view can either clear its inputs and
		// reload the sent list or show its failure message.
		Gate.instance.sendNotification (NotificationID.ON_SEND_MESSAGE_RESPONSE, isDone);
	}

	public void GetMessageDetail(string msgId)
	{
		// Null or empty ids send no request.
		if (string.IsNullOrEmpty (msgId))
			return;
		
		Hashtable parameter = new Hashtable ();
		parameter.Add ("username", Singleton<GameManager>.Instance.userInfo.username);
		parameter.Add ("accesstoken", Singleton<GameManager>.Instance.userInfo.accessToken);

		// The message id becomes the last path segment of the URL rather than a parameter.
		ServerWeb.HttpSimpleAuthentication (ServerWeb.URL_MESSAGE+"/"+msgId,null,OnGetMessageDetailResponse,parameter);
	}

	private  void OnGetMessageDetailResponse(bool isDone, WWW response, IDictionary json)
	{
		if (isDone) {
			if (json.Contains(ServerWeb.DATA))
				{
					Hashtable data = json [ServerWeb.DATA] as Hashtable;
                    if(data != null)
                    {
            			MessageModel msgModel = new MessageModel ();
            			msgModel.created_time = Utility.Convert.StringToTime (data ["created_time"].ToString (),"vi-VN");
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
            			msgModel.body = data ["body"].ToString ();

            			// This model carries no isRead; the view uses it to find the matching row
            			// and refetch that row's detail.
            			Gate.instance.sendNotification (NotificationID.SHOW_MESSAGE_CONTENT, msgModel);
                    }
				}	
		}
	}
}
