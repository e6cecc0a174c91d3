using UnityEngine;
using UnityEngine.UI;
using MVC.entrance.gate;

/// <summary>
/// Buy-in notice of a table: the least and most money one may bring and the money one has.
/// </summary>
public class BuyMoneyJoindView : PopupBase
{
    public Text txtMin;
    public Text txtMax;
    public Text txtMoney;

    public override string uiName
    {
        get
        {
            return "ui_buy_money_joind";
        }
    }

    void Awake()
    {
        Utility.Utility.ChangeFrontInObject(gameObject);
        Gate.instance.registerMediator(new BuyMoneyJoindMediator(this));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Gate.instance.removeMediator(40u);
    }

    public void SetData(long min, long max, long money)
    {
        txtMin.text = Utility.Convert.Chip(min);
        txtMax.text = Utility.Convert.Chip(max);
        txtMoney.text = Utility.Convert.Chip(money);
    }
}
