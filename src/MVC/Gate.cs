using System.Collections.Generic;
using MVC.interfaces;

namespace MVC.entrance.gate
{
    /// <summary>
    /// Delivers each notification to every registered mediator that lists its id.
    /// </summary>
    public class Gate : INotifyer
    {
        public static readonly Gate instance = new Gate();

        private Dictionary<uint, IMediator> mediators = new Dictionary<uint, IMediator>();

        private Gate()
        {
        }

        /// <summary>
        /// A mediator registered under an id already in use replaces the old one.
        /// </summary>
        public void registerMediator(IMediator mediator)
        {
            mediators[mediator.mediatorId] = mediator;
        }

        public void removeMediator(uint id)
        {
            mediators.Remove(id);
        }

        public void sendNotification(uint id, object body = null)
        {
            INotification notification = new Notification(id, body);
            // A copy is walked, so handlers may register or remove mediators; one removed during
            // the dispatch gets nothing more.
            foreach (IMediator mediator in new List<IMediator>(mediators.Values))
            {
                IMediator current;
                if (!mediators.TryGetValue(mediator.mediatorId, out current) || current != mediator)
                {
                    continue;
                }
                IList<uint> refer = mediator.listReferNotification();
                if (refer != null && refer.Contains(id))
                {
                    mediator.handleNotification(notification);
                }
            }
        }
    }

    public class Notification : INotification
    {
        public Notification(uint id, object body)
        {
            notifyId = id;
            this.body = body;
        }

        public uint notifyId { get; private set; }
        public object body { get; private set; }
    }

    public abstract class ViewMediator : IMediator
    {
        protected object _viewComponent;

        public ViewMediator(uint id, object view)
        {
            mediatorId = id;
            _viewComponent = view;
        }

        public uint mediatorId { get; private set; }

        public abstract IList<uint> listReferNotification();

        public abstract void handleNotification(INotification notification);
    }
}
