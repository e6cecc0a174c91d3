/*
 * Base class for popup windows. Awake and Start both call Utility.ChangeFrontInObject on this
 * object, and Start makes every btnClose button call OnClose. OnClose and OnDestroy ask UIManager
 * to close the window named by uiName.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class PopupBase : MonoBehaviour {

	public Button[] btnClose;
	public abstract string uiName { get; }

	void Awake(){
		Utility.Utility.ChangeFrontInObject (this.gameObject);
	}
   
	public virtual void Start () {
		Utility.Utility.ChangeFrontInObject (this.gameObject);
		for (int i =0 ; i < btnClose.Length ; i++) {
            this.btnClose[i].onClick.AddListener(() => {
                this.OnClose();
            });
		}
	}

	public virtual void OnClose(){
		UIManager.Instance.closeWindow(this.uiName, true);
	}

	public virtual void OnDestroy (){
		this.OnClose();
	}
}
