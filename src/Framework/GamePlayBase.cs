using System;
using System.Collections;
using System.Collections.Generic;
using Sfs2X.Entities.Data;

/// <summary>
/// What NetworkEngine needs from the live game: somewhere to queue the server pushes.
/// </summary>
public interface IGamePlay
{
    void AddCommand(SFSObject command);
}

/// <summary>
/// Client side of one game. Server pushes queue up; once StartProcessCommand has run, they are
/// handled one at a time, the next only after the handler has cleared currentCommand. The
/// handler is picked by the push's "command" byte.
/// </summary>
public abstract class GamePlayBase<T> : IGamePlay where T : GamePlayBase<T>, new()
{
    public static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
                _instance.RegisterCommandHandler();
            }
            return _instance;
        }
    }

    protected Dictionary<byte, Action<SFSObject>> registerCommandProcess = new Dictionary<byte, Action<SFSObject>>();

    public SFSObject currentCommand;

    public List<IPlayer> playersInGame = new List<IPlayer>();
    public List<IPlayer> playersInRoom = new List<IPlayer>();

    public string currency;

    private Queue<SFSObject> commands = new Queue<SFSObject>();
    private GameManager processHost;

    protected GamePlayBase()
    {
        // The game made last is the one the server pushes go to.
        NetworkEngine.liveGame = this;
    }

    /// <summary>
    /// This user's own player, when seated or waiting in this game.
    /// </summary>
    public IPlayer currentPlayer
    {
        get
        {
            string username = Singleton<GameManager>.Instance.userInfo.username;
            return playersInGame.Find(delegate(IPlayer x) { return x.playerInfo.username == username; });
        }
    }

    public abstract void RegisterCommandHandler();

    public virtual void OnRefreshGame(SFSObject obj)
    {
    }

    public void AddCommand(SFSObject command)
    {
        commands.Enqueue(command);
    }

    public void StartProcessCommand()
    {
        // Runs on the GameManager; a destroyed GameManager lets it start again on the new one.
        if (processHost == null)
        {
            processHost = Singleton<GameManager>.Instance;
            processHost.StartCoroutine(ProcessCommand());
        }
    }

    /// <summary>
    /// Takes at most one push per frame, and stops once this game is no longer the instance.
    /// </summary>
    private IEnumerator ProcessCommand()
    {
        while (_instance == this)
        {
            if (currentCommand == null && commands.Count > 0)
            {
                currentCommand = commands.Dequeue();
                Action<SFSObject> handler;
                if (registerCommandProcess.TryGetValue(currentCommand.GetByte("command"), out handler))
                {
                    try
                    {
                        handler(currentCommand);
                    }
                    catch (Exception e)
                    {
                        Utility.Utility.ShowErrorLog(e);
                        currentCommand = null;
                    }
                }
                else
                {
                    currentCommand = null;
                }
            }
            yield return null;
        }
        processHost = null;
    }
}
