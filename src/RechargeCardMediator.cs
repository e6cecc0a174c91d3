/*
 * Routes three notifications to a RechargeCardView, registered under id 18 by default.
 * Notifications 191 and 183 both carry a card-type dictionary for SetCardType, and 189 carries the
 * clicked RechargeCardItem for OnSelectCardType.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

/// <summary>
/// Note.
/// </summary>
public class RechargeCardMediator : ViewMediator
{
	public RechargeCardMediator (RechargeCardView view, uint id = 18) : base (id, view)
	{
	}

	/// <summary>
	/// Lists the refer notification.
	/// </summary>
	/// <returns>The refer notification.</returns>
	/// 
	public override IList<uint> listReferNotification ()
	{		
		return new List<uint>(){
            191,
            189,
            183
        };
	}

	/// <summary>
	/// Handles the notification.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void handleNotification (INotification notification)
	{
		RechargeCardView _view = _viewComponent as RechargeCardView;
		// If the view component is not a RechargeCardView, every notification is ignored.
		if (_view != null) {
			switch(notification.notifyId){
			case 191:
				_view.SetCardType((System.Collections.IDictionary)notification.body);
				break;
			case 189:
				_view.OnSelectCardType((RechargeCardItem) notification.body);
				break;
            case 183:
                _view.SetCardType((System.Collections.IDictionary)notification.body);
                break;
			}
		}
	}
}
