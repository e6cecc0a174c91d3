/*
 * Lazily created singleton that opens and closes UI windows by name. At construction it reads a
 * JSON list from Resources that maps each window name to a prefab path; opening instantiates that
 * prefab once and caches the instance by name, and later opens only reactivate it. Closing either
 * destroys and forgets the instance or just hides it for reuse, and the last opened window is
 * tracked so isWindowOpen can compare names. Dialog helpers load their prefab on first use and
 * then pass the message to DialogManager or Loading.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Utility;
using Utility.Extension;
using UnityEngine;

public class UIManager
{
    
    #region static instance
    static UIManager _instance = null;
    static public UIManager Instance
    {
        get
        {
            if (_instance == null )
            {
                _instance = new UIManager();
            }
            return _instance;
        }
    }
    #endregion

    private GameObject _prevOpenWindow;
    private GameObject _currentOpenWindow;
    /// <summary>
    /// Window name to instantiated GameObject; a key is present from first load until the window is
    /// closed with needFree true.
    /// </summary>
    private Hashtable _storeInMemoryHash;
    /// <summary>
    /// Window name to UISource from the config, plus the built-in ui_chat entry.
    /// </summary>
    private Hashtable _uiSourceHash;

    private UIManager()
    {
        _storeInMemoryHash = new Hashtable();
        _uiSourceHash = new Hashtable();
        _prevOpenWindow = null;
        _currentOpenWindow = null;
        loadSourceJson();
    }



    #region WEB VIEW
    public void OpenWebView(string _url)
    {
        // Reuses a scene object named WebView if one exists; the page is shown only from
        // OnLoadComplete once loading succeeds.
        GameObject go = GameObject.Find("WebView");
        if (go == null)
        {
            go = new GameObject("WebView");
        }

        UniWebView webView = go.AddComponent<UniWebView>();
        webView.OnLoadComplete += OnLoadComplete;
        webView.InsetsForScreenOreitation += InsetsForScreenOreitation;
        webView.toolBarShow = true;
        webView.url = _url;

        webView.backButtonEnable = true;        
        webView.Load();
    }

    void OnLoadComplete(UniWebView webView,bool success,string errorMessage)
    {
        if (success)
        {
            webView.Show();
        }
        else
        {
            Debug.Log("Something wrong in webview loading: " +errorMessage);
        }
    }

    /// <summary>
    /// The same 20-unit inset on every side in both orientations.
    /// </summary>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView,UniWebViewOrientation orientation)
    {
        if (orientation == UniWebViewOrientation.Portrait)
        {
            return new UniWebViewEdgeInsets(20, 20, 20, 20);
        }
        else
        {
            return new UniWebViewEdgeInsets(20, 20, 20, 20);
        }        
    }

    #endregion

    #region UI
    private void loadSourceJson()
    {
        TextAsset textAsset = Resources.Load("Config/Component/Ui_Path") as TextAsset;
        if (textAsset)
        {
            var _uiResource = SFSDataModelFactory.CreateDataModel<UiModel>(textAsset.text);
            var items = _uiResource.UI;
            UISource _fromSource;
            foreach (var item in items)
            {                
                // A name listed twice keeps one UISource, with the later entry's path winning;
                // position is never set here, so it stays Vector3.zero.
                if (_uiSourceHash.Contains(item.Name))
                {
                    _fromSource = _uiSourceHash[item.Name] as UISource;
                }
                else
                {
                    _fromSource = new UISource();
                    _uiSourceHash[item.Name] = _fromSource;
                }
                _fromSource.name = item.Name;
                _fromSource.loadPath = item.Source;
            }
        }
    }

    public void openWindow(string uiName)
    {
        if (checkUiInMemory(uiName))
        {
            GameObject tmpUiObj = _storeInMemoryHash[uiName] as GameObject;
            if (tmpUiObj != null && !tmpUiObj.activeSelf)
            {
                tmpUiObj.SetActive(true);
            }else if (uiName.Equals("ui_chat"))
            {
                tmpUiObj.SetActive(true);

            }
        }
        else
        {
            loadUiResource(uiName);
        }

        // Read back from the cache rather than from the branch above, so a name with no config
        // entry gives null here and isWindowOpen then reports false.
        _currentOpenWindow = _storeInMemoryHash[uiName] as GameObject;
    }

    private void loadUiResource(string uiName)
    {        
        UISource _fromSource = _uiSourceHash[uiName] as UISource;
        if (_fromSource != null)
        {            
            GameObject loadPrefab = Resources.Load(_fromSource.loadPath) as GameObject;
            GameObject newUi = GameObject.Instantiate(loadPrefab);
            // The instance takes the config name, which equals the cache key, so isWindowOpen can
            // match it by name.
            newUi.name = _fromSource.name;
            newUi.transform.position = _fromSource.position;
            _storeInMemoryHash[uiName] = newUi;
        }
        else
        {
            Utility.Utility.ShowDebugLog(uiName + " null");
            // Only ui_chat has a fallback path; it is registered in _uiSourceHash so later loads
            // take the normal branch, while other unknown names leave nothing cached.
            if (uiName.Equals("ui_chat"))
            {
                _fromSource = new UISource();
                _fromSource.name = "ui_chat";
                _fromSource.loadPath = "UI/Chat/ui_chat";
                _fromSource.position = new Vector3(0, 0, 0);
                _uiSourceHash[uiName] = _fromSource;
                GameObject loadPrefab = Resources.Load(_fromSource.loadPath) as GameObject;
                GameObject newUi = GameObject.Instantiate(loadPrefab);
                newUi.name = _fromSource.name;
                newUi.transform.position = _fromSource.position;
                _storeInMemoryHash[uiName] = newUi;
            }
        }
    }

    public void closeWindow(string uiName, bool needFree = true)
    {
        // A Hashtable returns null for a missing key, so closing a window that was never opened,
        // or was already freed, does nothing.
        if (_storeInMemoryHash[uiName] == null)
        {
            return;
        }

        if (needFree)
        {
            GameObject _dieGameObject = _storeInMemoryHash[uiName] as GameObject;
            GameObject.Destroy(_dieGameObject);
            _storeInMemoryHash[uiName] = null;
            _storeInMemoryHash.Remove(uiName);
        }
        else
        {
            (_storeInMemoryHash[uiName] as GameObject).SetActive(false);
            // The hidden window stays cached, so the next openWindow just reactivates it, and it
            // is remembered as the previous window.
            _prevOpenWindow = _storeInMemoryHash[uiName] as GameObject;            
        }
        // Destroy takes effect at the end of the frame, so the name comparison still works right
        // after freeing.
        if (isWindowOpen(uiName)) _currentOpenWindow = null;
    }
    /// <summary>
    /// The same steps as closeWindow, fixed to the ui_message_warning entry.
    /// </summary>
    public void closeWanning(bool needFree = true)
    {
        if (needFree)
        {
            GameObject _dieGameObject = _storeInMemoryHash["ui_message_warning"] as GameObject;
            GameObject.Destroy(_dieGameObject);
            _storeInMemoryHash["ui_message_warning"] = null;
            _storeInMemoryHash.Remove("ui_message_warning");
        }
        else
        {
            (_storeInMemoryHash["ui_message_warning"] as GameObject).SetActive(false);
            _prevOpenWindow = _storeInMemoryHash["ui_message_warning"] as GameObject;
        }
        if (isWindowOpen("ui_message_warning")) _currentOpenWindow = null;
    }

    /// <summary>
    /// Loads the loading prefab on the first call only, then lets Loading show it; it does not set
    /// the current window, so isWindowOpen for ui_loading stays false.
    /// </summary>
    public void showWaitting(string title = "", Action action = null)
    {
        if (!_storeInMemoryHash.Contains("ui_loading"))
        {
            loadUiResource("ui_loading");
        }

        if (Loading.Instance != null)
        {
            Loading.Instance.Show(title, action);
        }
    }

    public bool isWindowOpen(string name)
    {
        if (_currentOpenWindow == null) return false;
        return _currentOpenWindow.name.Equals(name);
    }
    /// <summary>
    /// Each dialog helper instantiates its prefab once and then passes the converted message to
    /// DialogManager.
    /// </summary>
    public void ShowMessage(string message)
    {
        if (!_storeInMemoryHash.Contains("ui_message"))
        {
            loadUiResource("ui_message");
        }
        DialogManager.Instance.SetDialogMessage(message.ChangeTextToCurrentMoney());
    }
    public void ShowWarning(string message)
    {
        if (!_storeInMemoryHash.Contains("ui_message_warning"))
        {
            loadUiResource("ui_message_warning");
        }
        DialogManager.Instance.ShowWarning(message.ChangeTextToCurrentMoney());
    }
    public void ShowConfirm(eDialogSureType type, string message)
    {
        if (!_storeInMemoryHash.Contains("ui_confirm"))
        {
            loadUiResource("ui_confirm");
        }
        DialogManager.Instance.Show(type, message.ChangeTextToCurrentMoney());
    }
    /// <summary>
    /// ShowConfirm and ShowDialog make the same DialogManager call; they differ only in which
    /// prefab is loaded first.
    /// </summary>
    public void ShowDialog(eDialogSureType type, string message)
    {
        if (!_storeInMemoryHash.Contains("ui_dialog"))
        {
            loadUiResource("ui_dialog");
        }
        DialogManager.Instance.Show(type, message.ChangeTextToCurrentMoney());
    }

    /// <summary>
    /// Hides rather than frees, so the loading prefab stays cached and showWaitting will not load
    /// it again.
    /// </summary>
    public void closeWaitting()
    {
        closeWindow("ui_loading", false);
    }

    /// <summary>
    /// True as soon as the key exists, including windows hidden with needFree false.
    /// </summary>
    private bool checkUiInMemory(string uiName)
    {
        if (_storeInMemoryHash.Contains(uiName))
        {
            return true;
        }
        return false;
    }
    #endregion
}
