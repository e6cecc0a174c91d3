/*
 * Player model that adds nothing beyond passing side and info to the shared base.
 */
using UnityEngine;

public class PlayerXocDia : PlayerBase {

	public PlayerXocDia(ESide side, UserInfo info) : base(side, info)
	{
	}
}
