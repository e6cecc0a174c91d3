/*
 * Card type whose click keeps the CardBase behaviour and whose drag does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using MVC.entrance;

public class Chip : CardBase
{
	public override void OnClickCard()
	{
		base.OnClickCard();
	}

	public override void OnDragCard()
	{
	}
}
