using UnityEngine;
using UnityEngine.SceneManagement;
using Sfs2X.Entities;

/// <summary>
/// Game-wide state kept across scenes; web requests and the command queue run their coroutines
/// on it.
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public static ESceneName CurrentScene;

    private static bool rechargeInited;

    public UserInfo userInfo = new UserInfo();
    public ContactModel contact = new ContactModel() { mobile = string.Empty, address = string.Empty, email = string.Empty, fb_page = string.Empty };
    public ClientSetting stt = new ClientSetting();

    /// <summary>
    /// afb hides the support email button; agc hides the gift-code entry.
    /// </summary>
    public bool afb;
    public bool agc;

    public EGame GAME;
    public long betRoom;
    public long checkViewItemLobby;

    public Room room;
    public string hallScenceSelect;

    protected override void Awake()
    {
        base.Awake();
        if (!rechargeInited)
        {
            rechargeInited = true;
            ManagerSingleton<RechargeManager>.Instance.Init();
        }
    }

    public void LoadLevel(ESceneName scene)
    {
        CurrentScene = scene;
        SceneManager.LoadScene(scene.ToString());
    }
}

/// <summary>
/// Partner code sent with web requests, and the names the two currencies are shown under.
/// </summary>
public class ClientSetting
{
    public string cp = "1";
    public string currentNameXu = "Xu";
    public string currentNameIP = "IP";
}
