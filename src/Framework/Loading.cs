using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The wait overlay (ui_loading). Given an action, it closes by itself after timeOut seconds and
/// runs the action.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading Instance;

    public Text txtTitle;
    public float timeOut = 30f;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void Show(string title, Action action)
    {
        gameObject.SetActive(true);
        txtTitle.text = title;
        StopAllCoroutines();
        if (action != null)
        {
            StartCoroutine(WaitTimeOut(action));
        }
    }

    private IEnumerator WaitTimeOut(Action action)
    {
        yield return new WaitForSeconds(timeOut);
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
            action();
        }
    }
}
