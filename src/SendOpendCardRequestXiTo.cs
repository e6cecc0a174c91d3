/// <summary>
/// A gameplay request whose constructor sets the GET_CARD action and the given card byte.
/// </summary>
public class SendOpendCardRequestXiTo : ActionBase
{
    public SendOpendCardRequestXiTo(byte _card)
    {
        command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        action = (byte)ActionGPXocDia.GET_CARD;
        card = _card;
    }

    public byte card { get; set; }
}
