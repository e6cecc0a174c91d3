// Stand-in for the SmartFoxServer client API: a client that records what it sends and hands pushed events to its listeners; no server.
using System.Collections.Generic;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;

namespace Sfs2X
{
    public class SmartFox
    {
        public List<IRequest> SentRequests = new List<IRequest>();
        private Dictionary<string, List<EventListenerDelegate>> listeners = new Dictionary<string, List<EventListenerDelegate>>();

        public void AddEventListener(string eventType, EventListenerDelegate listener)
        {
            if (!listeners.ContainsKey(eventType))
            {
                listeners[eventType] = new List<EventListenerDelegate>();
            }
            listeners[eventType].Add(listener);
        }

        public void Send(IRequest request)
        {
            SentRequests.Add(request);
        }

        public void DispatchEvent(BaseEvent evt)
        {
            List<EventListenerDelegate> list;
            if (!listeners.TryGetValue(evt.Type, out list))
            {
                return;
            }
            foreach (EventListenerDelegate listener in list.ToArray())
            {
                listener(evt);
            }
        }
    }
}

namespace Sfs2X.Core
{
    public delegate void EventListenerDelegate(BaseEvent evt);

    public class BaseEvent
    {
        public string Type { get; private set; }
        public IDictionary<string, object> Params { get; private set; }

        public BaseEvent(string type, IDictionary<string, object> args)
        {
            Type = type;
            Params = args ?? new Dictionary<string, object>();
        }
    }

    public class SFSEvent : BaseEvent
    {
        public const string EXTENSION_RESPONSE = "extensionResponse";
        public const string ROOM_JOIN = "roomJoin";

        public SFSEvent(string type, IDictionary<string, object> args) : base(type, args)
        {
        }
    }
}

namespace Sfs2X.Requests
{
    public interface IRequest
    {
    }

    public class ExtensionRequest : IRequest
    {
        public string ExtensionCmd { get; private set; }
        public ISFSObject Parameters { get; private set; }
        public Room Room { get; private set; }

        public ExtensionRequest(string extCmd, ISFSObject parameters, Room room = null)
        {
            ExtensionCmd = extCmd;
            Parameters = parameters;
            Room = room;
        }
    }

    public class LeaveRoomRequest : IRequest
    {
        /// <summary>
        /// The room argument is ignored here, while the SmartFoxServer request leaves the given
        /// room, or the last joined room when none is given.
        /// </summary>
        public LeaveRoomRequest(Room room = null)
        {
        }
    }
}

namespace Sfs2X.Entities
{
    public interface Room
    {
        string GroupId { get; }
    }

    public class SFSRoom : Room
    {
        public string GroupId { get; private set; }

        /// <summary>
        /// The id and name are dropped, while the SmartFoxServer room keeps them as Id and Name.
        /// </summary>
        public SFSRoom(int id, string name, string groupId)
        {
            GroupId = groupId;
        }
    }
}

namespace Sfs2X.Util
{
    public class ByteArray
    {
        public byte[] Bytes { get; }

        public ByteArray(byte[] data)
        {
            Bytes = data;
        }
    }
}
