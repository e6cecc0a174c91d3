// Stand-in for the UniWebView plug-in: fetches the page over HTTP and reports the load; "showing" it prints a line, nothing is drawn.
using System.Collections;
using UnityEngine;

public enum UniWebViewOrientation
{
    Portrait
}

public struct UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top;
        this.left = left;
        this.bottom = bottom;
        this.right = right;
    }
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate UniWebViewEdgeInsets InsetsForScreenOrientationDelegate(UniWebView webView, UniWebViewOrientation orientation);

    public event LoadCompleteDelegate OnLoadComplete;
    public event InsetsForScreenOrientationDelegate InsetsForScreenOreitation;

    public string url;
    public bool toolBarShow;
    public bool backButtonEnable;
    public bool shown;

    public void Load()
    {
        StartCoroutine(LoadPage());
    }

    private IEnumerator LoadPage()
    {
        WWW www = new WWW(url);
        yield return www;
        if (OnLoadComplete != null)
        {
            OnLoadComplete(this, www.error == null, www.error);
        }
    }

    public void Show()
    {
        shown = true;
        // Insets are requested for Portrait only here; UniWebView passes the current screen
        // orientation.
        UniWebViewEdgeInsets insets = InsetsForScreenOreitation != null ? InsetsForScreenOreitation(this, UniWebViewOrientation.Portrait) : new UniWebViewEdgeInsets();
        Debug.Log("UniWebView: showing " + url + " (insets " + insets.top + "," + insets.left + "," + insets.bottom + "," + insets.right + ")");
    }
}
