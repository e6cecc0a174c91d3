/// <summary>
/// Player model that adds nothing beyond passing side and info to the shared base.
/// </summary>
public class PlayerTLMN : PlayerBase
{
	public PlayerTLMN(ESide side, UserInfo info) : base(side, info)
	{
	}
}
