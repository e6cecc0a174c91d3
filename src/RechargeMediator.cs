/*
 * Mediator for RechargeView, registered under id 17 by default, that turns view requests into
 * RechargeManager calls. 180 fetches payment methods, 182 fetches card types, 184 fetches in-app
 * products, and 190 replays cached card types. 188 charges a card, and 181 returns the payment
 * list to the view.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

/// <summary>
/// Note.
/// </summary>
public class RechargeMediator : ViewMediator
{

	public RechargeMediator (RechargeView view, uint id = 17) : base (id, view)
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
            180,
			181,
			182,
			183,
		    184,
            190,
            188
		};
	}

	/// <summary>
	/// Handles the notification.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void handleNotification (INotification notification)
	{
		RechargeView _view = _viewComponent as RechargeView;
		if (_view != null) {
			switch(notification.notifyId){
			case 181:
				_view.SetPaymentList((System.Collections.ArrayList)notification.body);
				break;
			case 180:
				RechargeManager.Instance.GetPaymentList();
				break;
			case 182:
				RechargeManager.Instance.GetCardType();
				break;
            case 184:
                RechargeManager.Instance.GetListIAP();
                break;
            case 190: 
                RechargeManager.Instance.GetListCardType();
                break;
            case 188:
                // The array order must match what RechargeCardView sends: pin, serial, type.
                // ToString throws if any element is null.
                object[] _para = (object[])notification.body;
                RechargeManager.Instance.OnRechargeCard(_para[0].ToString(), _para[1].ToString(), _para[2].ToString());
                break;
			}
		}
	}
}
