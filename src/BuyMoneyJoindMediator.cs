/*
 * Routes show-notice messages from the gate to a BuyMoneyJoindView. It subscribes to that single
 * message id and, when one arrives, unpacks three long values from the body and passes them to the
 * view's SetData.
 */
using UnityEngine;
using System.Collections;
using MVC.entrance.gate;
using MVC.interfaces;
using  System.Collections.Generic;
using MVC.commands;


public class BuyMoneyJoindMediator : ViewMediator {


	public BuyMoneyJoindMediator (BuyMoneyJoindView view, uint id = 40) : base(id, view){



	}



	public override IList<uint> listReferNotification ()
	{
		return new List<uint> () {
			(uint)CommandList.MSG_SHOW_NOTICE
		};
	}

	public override void handleNotification (INotification notification)
	{

		BuyMoneyJoindView obj = _viewComponent as BuyMoneyJoindView;
		if (obj != null) {
			switch (notification.notifyId) {

			case (uint)CommandList.MSG_SHOW_NOTICE:
				// The body must be an object array whose first three items are boxed longs; any
				// other element type makes the unboxing casts throw.
				System.Object[] args = (System.Object[])notification.body;

				obj.SetData ((long)args [0], (long)args [1],(long)args[2]);
				break;

				
			};
		}

	}

	
}
