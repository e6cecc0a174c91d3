/*
 * Contracts Gate dispatches through: a mediator names the notification ids it wants in
 * listReferNotification and gets each matching id and body in handleNotification.
 */
using System.Collections.Generic;

namespace MVC.interfaces
{
    public interface INotification
    {
        uint notifyId { get; }
        object body { get; }
    }

    public interface INotifyer
    {
        void sendNotification(uint id, object body = null);
    }

    public interface IMediator
    {
        uint mediatorId { get; }
        IList<uint> listReferNotification();
        void handleNotification(INotification notification);
    }
}

namespace MVC.business
{
}

namespace MVC.configs.commands.room
{
}
