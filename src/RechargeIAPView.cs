/*
 * In-app purchase popup. Awake registers RechargeIAPMediator under id 20, and Start sends 184,
 * which RechargeMediator turns into RechargeManager.GetListIAP. Once billing is ready the manager
 * sends 185, and the mediator then calls SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;
using MVC.interfaces;

public class RechargeIAPView : PopupBase
{

    public Transform grid;

    public GameObject iapItem;

    // Use this for initialization
    void Awake()
    {
        Utility.Utility.ChangeFrontInObject(this.gameObject);
        Gate.instance.registerMediator(new RechargeIAPMediator(this, 20));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(20);
    }

    public override void Start()
    {
        base.Start();
        Gate.instance.sendNotification (184);
    }

    public void SetData()
    {
        // Each product gets an instantiated copy of iapItem, filled from that product and parented
        // under grid at unit scale.
        foreach (UM_InAppProduct _product in SA_Singleton<UM_InAppPurchaseManager>.Instance.InAppProducts)
        {
            GameObject objt = Instantiate(iapItem);
            RechargeIAPItem item = objt.GetComponent<RechargeIAPItem>();
            item.SetData(_product);
            objt.transform.SetParent(grid);
            objt.SetActive(true);
            objt.transform.localScale = new Vector3(1, 1, 1);
        }

    }

    public override string uiName
    {
        get
        {
            return "ui_recharge_inapp";
        }
    }
}
