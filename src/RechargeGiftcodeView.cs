/*
 * Giftcode popup. Accept shows a message when the code is empty; otherwise it calls
 * RechargeManager.OnRechargeCard directly, passing the code as pin, an empty serial and card type
 * IP.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MVC.interfaces;
using MVC.entrance.gate;

public class RechargeGiftcodeView : PopupBase
{

    public InputField txtNumber;
    public Button btnAccept;

    public override void Start()
    {
       base.Start();

        this.btnAccept.onClick.AddListener(() => {
            if (string.IsNullOrEmpty(this.txtNumber.text))
            {
                UIManager.Instance.ShowMessage("Hãy nhập mã Giftcode!");
                return;
            }
            RechargeManager.Instance.OnRechargeCard(this.txtNumber.text, string.Empty, "IP");
        });

    }

    public override string uiName
    {
        get
        {
            return "ui_recharge_giftcode";
        }
    }
}
