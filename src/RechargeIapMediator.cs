using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;

/// <summary>
/// Note.
/// </summary>
public class RechargeIAPMediator : ViewMediator
{

	/// <summary>
	/// The id must match the one RechargeIAPView removes in OnDestroy.
	/// </summary>
	public RechargeIAPMediator (RechargeIAPView view, uint id = 20) : base (id, view)
	{
	}

	/// <summary>
	/// Lists the refer notification.
	/// </summary>
	/// <returns>The refer notification.</returns>
	/// 
	public override IList<uint> listReferNotification ()
	{
		// 185 is sent once the store products are ready, either after billing connects or when it
		// was already initialised.
		return new List<uint>(){185};
	}

	/// <summary>
	/// Handles the notification.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void handleNotification (INotification notification)
	{
		RechargeIAPView _view = _viewComponent as RechargeIAPView;
		if (_view != null) {
			switch(notification.notifyId){
                case 185:
				_view.SetData();
				break;
			}
		}
	}
}
