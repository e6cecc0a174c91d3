/*
 * Toggles a seat between an empty banker slot and a player view: the slot's button sends a banker
 * request through Gate, PlayerSit hides the slot and fills the view with the seated player, and
 * PlayerUp brings the empty slot back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MVC.entrance.gate;
using Utility;

public class BankerView : MonoBehaviour
{
    public Button btnRequestBanker;
    public PlayerViewXocDia view;
    public GameObject bankerView;

    void Awake()
    {
        Utility.Utility.ChangeFrontInObject(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // The slot starts empty, so the player view stays hidden until PlayerSit runs.
        view.gameObject.SetActive(false);
        bankerView.SetActive(true);
        btnRequestBanker.onClick.AddListener(delegate()
        {
            Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_USER_REQUEST_BANKER);
        });
    }

    public void PlayerSit(IPlayer player)
    {
        view.gameObject.SetActive(true);
        bankerView.SetActive(false);
        view.SetData(player);
    }

    public void PlayerUp()
    {
        view.gameObject.SetActive(false);
        bankerView.SetActive(true);
    }
}
