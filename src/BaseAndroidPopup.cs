/*
 * Popup base component that reports dialog outcomes through ActionComplete; subclasses call
 * DispatchAction, and dismissal reports CLOSED and destroys the object.
 */
using System;
using UnityEngine;

public class BaseAndroidPopup : MonoBehaviour {

	/// <summary>
	/// The empty default delegate lets the event be raised safely with no subscribers.
	/// </summary>
	public event Action<AndroidDialogResult> ActionComplete = delegate {};
	public string title;
	public string message;


	public void onDismissed(string data) {
		ActionComplete(AndroidDialogResult.CLOSED);
		Destroy (gameObject);
	}

	protected void DispatchAction(AndroidDialogResult res) {
		ActionComplete(res);
	}
}
