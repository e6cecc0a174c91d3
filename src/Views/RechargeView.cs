using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;

/// <summary>
/// Recharge hub: one entry per payment method the server lists, each opening its own popup. The
/// card and in-app popups rely on this hub's mediator for their requests, so the hub stays open
/// under them.
/// </summary>
public class RechargeView : PopupBase
{
    public Transform grid;

    public override string uiName
    {
        get
        {
            return "ui_recharge";
        }
    }

    void Awake()
    {
        Utility.Utility.ChangeFrontInObject(gameObject);
        Gate.instance.registerMediator(new RechargeMediator(this));
    }

    public override void Start()
    {
        base.Start();
        // The payment methods come back as 181.
        Gate.instance.sendNotification(180);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(17);
    }

    /// <summary>
    /// Each method is {rechargeId, name, rechargeView}: the entry shows name and its RechargeTypeItem
    /// takes the other two.
    /// </summary>
    public void SetPaymentList(ArrayList methods)
    {
        if (methods == null)
        {
            return;
        }
        foreach (object obj in methods)
        {
            Hashtable method = obj as Hashtable;
            GameObject go = new GameObject("btn_" + method["rechargeId"]);
            go.transform.SetParent(grid);
            go.AddComponent<Button>();
            RechargeTypeItem item = go.AddComponent<RechargeTypeItem>();
            item.rechargeId = method["rechargeId"].ToString();
            item.rechargeView = method["rechargeView"].ToString();
            GameObject caption = new GameObject("Text");
            caption.transform.SetParent(go.transform);
            caption.AddComponent<Text>().text = method["name"].ToString();
        }
    }
}
