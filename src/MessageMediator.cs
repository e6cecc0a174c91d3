/*
 * Connects MessageView to MessageManager through Gate. It subscribes to the mail notification ids,
 * forwards request ids to the manager and result ids back to the view. Each body is unpacked to
 * the type its target expects before the call.
 */
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;

public class MessageMediator : ViewMediator
{
	/// <summary>
	/// 21 is the id MessageView.OnDestroy removes.
	/// </summary>
	public MessageMediator(MessageView view, uint id = 21) : base(id, view)
	{
	}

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
		// Nothing is handled when the view component is not a MessageView.
		if (viewComponent != null) {
			switch (notification.notifyId) {
			case NotificationID.GET_ONGOING_MESSAGE:
				ManagerSingleton<MessageManager>.Instance.GetOnMessage ();
				return;

			case NotificationID.SHOW_ALLONMESSAGE:
				viewComponent.SetAllOnMessage ((ArrayList)notification.body);
				return;

			case NotificationID.GET_SENT_MESSAGE:
				ManagerSingleton<MessageManager>.Instance.GetOutMessage ();
				return;

			case NotificationID.SHOW_ALLOUTMESSAGE:
				viewComponent.SetAllOutMessage ((ArrayList)notification.body);
				return;

			case NotificationID.SEND_MESSAGE:
			{
				// The order here (sender, recipient, subject, body) is the order
				// MessageView.SendMessage fills the array in.
				string[] parameter = (string[])notification.body;
				ManagerSingleton<MessageManager>.Instance.SendMessage (parameter [0], parameter [1], parameter [2], parameter [3]);
				return;
			}

			case NotificationID.ON_SEND_MESSAGE_RESPONSE:
				viewComponent.ShowResultSendMessage ((bool)notification.body);
				return;

			case NotificationID.GET_MESSAGE_DETAIL:
				// The id is handed over as a string; MessageManager ignores null or empty ones.
				ManagerSingleton<MessageManager>.Instance.GetMessageDetail ((string)notification.body);
				return;

			case NotificationID.SHOW_MESSAGE_CONTENT:
				viewComponent.ShowDetailMessage ((MessageModel)notification.body);
				return;
			case NotificationID.SHOW_MESSAGE_CONTENT1:
				// The body is a two-item array built by MessageItem.ShowMessageDetail: the model
				// first, then the name shown on that row.
				object[] param = (object[])notification.body;
				viewComponent.ShowDetailMessage ((MessageModel)param[0],(string)param[1]);
				return;
			case NotificationID.DELETE_MESSAGE:
				viewComponent.DelleteOnMessage ((string)notification.body);
				return;
			}
		}
	}
}
