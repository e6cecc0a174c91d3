/*
 * Menu button for one recharge method. The giftcode entry hides itself when GameManager.agc is
 * true, and a click opens the window named by rechargeView if that name is set.
 */
using UnityEngine;

public class RechargeTypeItem : MonoBehaviour
{

    public string rechargeId;

    public string rechargeView;

    // Use this for initialization
    void Start()
    {
        if (this.rechargeId == "giftcode")
        {
			Utility.Utility.ShowDebugLog (Singleton<GameManager>.Instance.agc);
			if (Singleton<GameManager>.Instance.agc)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
            }
        }
        this.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            if (!string.IsNullOrEmpty(this.rechargeView))
            {
                UIManager.Instance.openWindow(this.rechargeView);
            }
        });
    }
}
