/*
 * A clickable betting chip: SetMoney stores its value and shows it in short form, and a click
 * highlights the chip with a looping spin and broadcasts the value as the selected chip.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MVC.configs.views;
using MVC.entrance.gate;
using Utility;

public class ChipInfor : MonoBehaviour
{
    public Text txtMoney;
    public Image imgSelect;

    [HideInInspector]
    public string userBet;

    [HideInInspector]
    public long chipValue;

    // Use this for initialization
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(delegate()
        {
            OnClick();
        });
    }

    public void SetMoney(long money)
    {
        chipValue = money;
        txtMoney.gameObject.SetActive(true);
        txtMoney.text = Utility.Convert.ChipToK(money);
    }

    public void SelectedChip(bool isSelect)
    {
        // A null selection image is tolerated; both branches skip it.
        if (isSelect && imgSelect != null)
        {
            imgSelect.gameObject.SetActive(true);
            // Spins the highlight 4 units about z every 10 seconds, looping with a constant speed.
            iTween.RotateBy(imgSelect.gameObject, iTween.Hash("z", 4f,"looptype","loop", "time", 10f,"easetype","linear"));
        }
        else if (imgSelect != null)
        {
            imgSelect.gameObject.SetActive(false);
        }
    }

    public void OnClick()
    {
        this.SelectedChip(true);
        // Only this chip's own highlight is set here; the value goes out as a boxed long, which
        // the ON_SELECT_CHIP handler unboxes.
        Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_SELECT_CHIP, chipValue);
    }
}
