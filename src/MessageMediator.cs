using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;

/// <summary>
/// Routes mailbox notifications either to MessageManager requests or to MessageView updates.
/// </summary>
public class MessageMediator : ViewMediator
{
	/// <summary>
	/// 0x15 is 21, the id MessageView.OnDestroy removes.
	/// </summary>
	public MessageMediator(MessageView view, uint id = 0x15) : base(id, view)
	{
	}

    /// <summary>
    /// Only ids listed here reach handleNotification; a new case needs an entry in both places.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
    	return new List<uint>()
    	{ 
    		NotificationID.GET_ONGOING_MESSAGE,
			NotificationID.SHOW_ALLONMESSAGE,
			NotificationID.GET_SENT_MESSAGE,
			NotificationID.SHOW_ALLOUTMESSAGE,
			NotificationID.SEND_MESSAGE, 
			NotificationID.ON_SEND_MESSAGE_RESPONSE,
			NotificationID.GET_MESSAGE_DETAIL,
			NotificationID.SHOW_MESSAGE_CONTENT,
			NotificationID.SHOW_MESSAGE_CONTENT1,
			NotificationID.DELETE_MESSAGE 
        };
    }

	public override void handleNotification (INotification notification)
	{
		MessageView viewComponent = _viewComponent as MessageView;
		// Does nothing if the view has already gone.
		if (viewComponent != null) {
			uint notifyId = notification.notifyId;
			switch (notifyId) {
			case 200u:
				ManagerSingleton<MessageManager>.Instance.GetOnMessage ();
				return;

			case 201u:
				viewComponent.SetAllOnMessage ((ArrayList)notification.body);
				return;

			case 206u:
				ManagerSingleton<MessageManager>.Instance.GetOutMessage ();
				return;

			case 207u:
				viewComponent.SetAllOutMessage ((ArrayList)notification.body);
				return;

			case 202u:
			{
				// Order is from, to, subject, body, as built in MessageView.SendMessage.
				string[] parameter = (string[])notification.body;
				ManagerSingleton<MessageManager>.Instance.SendMessage (parameter [0], parameter [1], parameter [2], parameter [3]);
				return;
			}

			case 203u:
				viewComponent.ShowResultSendMessage ((bool)notification.body);
				return;

			case 204u:
				ManagerSingleton<MessageManager>.Instance.GetMessageDetail ((string)notification.body);
				return;

			case 205u:
				viewComponent.ShowDetailMessage ((MessageModel)notification.body);
				return;
			// 0x166 and 0x167 are written as raw numbers; they must equal SHOW_MESSAGE_CONTENT1
			// and DELETE_MESSAGE from the list above.
			case 0x166:
				// The body is the {model, name} array built by MessageItem.ShowMessageDetail.
				object[] param = (object[])notification.body;
				viewComponent.ShowDetailMessage ((MessageModel)param[0],(string)param[1]);
				return;
			case 0x167:
				viewComponent.DelleteOnMessage ((string)notification.body);
				return;
			}
		}
	}
}
