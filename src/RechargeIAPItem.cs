/*
 * A single in-app product button. SetData shows the price followed by VND and the amount received,
 * and keeps the product id. A click shows the waiting overlay and starts a purchase of that id
 * through UM_InAppPurchaseManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RechargeIAPItem : MonoBehaviour
{

    public Text txtTitle;
    public Text txtDescription;
    string productId = string.Empty;

    public void SetData(UM_InAppProduct _product)
    {
        this.txtTitle.text = Utility.Convert.Chip(_product._price) + " VND";
        this.txtDescription.text = Utility.Convert.Chip(_product.Money_Recive);
        
        Utility.Utility.ShowErrorLog("produc ID" + _product.id);
        productId = _product.id;
    }

    void Start()
    {
        this.GetComponent<Button>().onClick.AddListener(() =>
        {
            UIManager.Instance.showWaitting(string.Empty);
            Utility.Utility.ShowErrorLog(" witting 1");
            if (string.IsNullOrEmpty(productId))
            {
                return;
            }
			Utility.Utility.ShowErrorLog(" witting 2");
            SA_Singleton<UM_InAppPurchaseManager>.Instance.Purchase(productId);
        });
    }
}
