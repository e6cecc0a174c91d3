using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message, warning and confirm windows. Instance is the dialog that woke last; closing a
/// dialog frees its window, so the next call loads a fresh one.
/// </summary>
public class DialogManager : MonoBehaviour
{
    public static DialogManager Instance;

    private static List<DialogManager> dialogs = new List<DialogManager>();

    public Text txtMessage;
    public Button btnOK;
    public Button btnCancel;

    private eDialogSureType type;
    private bool isConfirm;

    void Awake()
    {
        Instance = this;
        dialogs.Add(this);
        Utility.Utility.ChangeFrontInObject(gameObject);
        btnOK.onClick.AddListener(OnOK);
        if (btnCancel != null)
        {
            btnCancel.onClick.AddListener(Close);
        }
    }

    void OnDestroy()
    {
        dialogs.Remove(this);
        if (Instance == this)
        {
            Instance = dialogs.Count > 0 ? dialogs[dialogs.Count - 1] : null;
        }
    }

    public void SetDialogMessage(string message)
    {
        Open(message, false);
    }

    public void ShowWarning(string message)
    {
        Open(message, false);
    }

    /// <summary>
    /// Asks for confirmation; OK raises EventDialogConfirm with the type.
    /// </summary>
    public void Show(eDialogSureType type, string message)
    {
        this.type = type;
        Open(message, true);
    }

    private void Open(string message, bool confirm)
    {
        isConfirm = confirm;
        txtMessage.text = message;
        if (btnCancel != null)
        {
            btnCancel.gameObject.SetActive(confirm);
        }
        gameObject.SetActive(true);
    }

    private void OnOK()
    {
        bool confirm = isConfirm;
        Close();
        if (confirm)
        {
            ManagerSingleton<EventDispatcher>.Instance.DialogConfirm(type);
        }
    }

    private void Close()
    {
        isConfirm = false;
        gameObject.SetActive(false);
        UIManager.Instance.closeWindow(gameObject.name);
    }
}
