using System.Collections.Generic;
using System.Reflection;
using Sfs2X;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;

/// <summary>
/// The one SmartFox client. Requests go out as extension requests made of their public
/// properties; server pushes go to the live game's command queue.
/// </summary>
public static class NetworkEngine
{
    public const string GAMEPLAY_EXTENSION = "gameplay";
    public const string ZONE_EXTENSION = "zone";

    public static SmartFox sfs = new SmartFox();

    internal static IGamePlay liveGame;

    static NetworkEngine()
    {
        sfs.AddEventListener(SFSEvent.EXTENSION_RESPONSE, OnExtensionResponse);
        sfs.AddEventListener(SFSEvent.ROOM_JOIN, OnRoomJoin);
    }

    /// <summary>
    /// Sends to the room this client has joined.
    /// </summary>
    public static void SendGamePlayExtensionRequest(ActionBase request)
    {
        sfs.Send(new ExtensionRequest(GAMEPLAY_EXTENSION, ToSFSObject(request), Singleton<GameManager>.Instance.room));
    }

    /// <summary>
    /// Sends to the zone, outside any room.
    /// </summary>
    public static void SendExtentionRequest(ActionBase request)
    {
        sfs.Send(new ExtensionRequest(ZONE_EXTENSION, ToSFSObject(request), null));
    }

    public static void SendMessage(IRequest request)
    {
        sfs.Send(request);
    }

    private static void OnExtensionResponse(BaseEvent evt)
    {
        object data;
        SFSObject obj = evt.Params.TryGetValue("params", out data) ? data as SFSObject : null;
        if (obj != null && liveGame != null)
        {
            liveGame.AddCommand(obj);
        }
    }

    private static void OnRoomJoin(BaseEvent evt)
    {
        object data;
        Room room = evt.Params.TryGetValue("room", out data) ? data as Room : null;
        Singleton<GameManager>.Instance.room = room;
        if (room == null || liveGame == null)
        {
            return;
        }
        // OnJoinZoom is a plain method of each game, so it is looked up by name.
        MethodInfo onJoin = liveGame.GetType().GetMethod("OnJoinZoom", new System.Type[] { typeof(Room) });
        if (onJoin != null)
        {
            onJoin.Invoke(liveGame, new object[] { room });
        }
    }

    private static SFSObject ToSFSObject(object request)
    {
        SFSObject obj = SFSObject.NewInstance();
        foreach (PropertyInfo p in request.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            object value = p.CanRead && p.GetIndexParameters().Length == 0 ? p.GetValue(request, null) : null;
            if (value == null)
            {
                continue;
            }
            string key = p.Name;
            if (value is byte) obj.PutByte(key, (byte)value);
            else if (value is long) obj.PutLong(key, (long)value);
            else if (value is string) obj.PutUtfString(key, (string)value);
            else if (value is byte[]) obj.PutByteArray(key, new ByteArray((byte[])value));
        }
        return obj;
    }
}
