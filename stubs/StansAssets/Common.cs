// Stand-in for Stan's Assets plug-ins (singletons, Google sign-in, advertising id, Android popups): no platform behind them, every request answers empty.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find(typeof(T).Name);
                _instance = go != null ? go.GetComponent<T>() : null;
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}

public abstract class ISN_Singleton<T> : SA_Singleton<T> where T : MonoBehaviour
{
}

public class UM_Composer : SA_Singleton<UM_Composer>
{
    // No Google account: the sign-in answers with no token.
    public void GPLogin()
    {
        GameObject.Find("SocialManager")?.SendMessage("OnLoginGPResult", "");
    }
}

public static class AN_GooglePlayUtilsProxy
{
    // No advertising id on this platform: answers "id|limit-tracking" with an empty id.
    public static void GetAdvertisingId()
    {
        GameObject.Find("GooglePlayUtils")?.SendMessage("OnAdvertisingIdLoaded", "|False");
    }
}

public class GP_AdvertisingIdLoadResult
{
    public bool IsSucceeded;
    public string id = string.Empty;
    public bool isLimitAdTrackingEnabled;

    public GP_AdvertisingIdLoadResult(bool success)
    {
        IsSucceeded = success;
    }
}

public enum AndroidDialogResult
{
    CLOSED
}
