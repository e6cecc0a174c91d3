using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chat bubble beside a seat (UI/Chat/player_chat); a line shows for showTime seconds.
/// </summary>
public class PlayerChatView : MonoBehaviour
{
    public Text txtChat;
    public float showTime = 3f;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void ShowPlayerChat(string text, Color color)
    {
        gameObject.SetActive(true);
        txtChat.text = text;
        txtChat.color = color;
        StopAllCoroutines();
        StartCoroutine(Hide());
    }

    private IEnumerator Hide()
    {
        yield return new WaitForSeconds(showTime);
        gameObject.SetActive(false);
    }
}
