/*
 * Card type that creates card_mau_binh objects and animates them with iTween. Its callbacks run by
 * name on the card object's components: RotateCard, SetCard and SetScaleCardOpposite.
 */
using UnityEngine;

public class MauBinhCard : CardBase
{
	public override void OnDragCard()
	{
	}

	public override void OnInstanceCard(GameObject cardObj, Transform parent, Vector3 startPosition, Vector3 localScale, Quaternion rotation)
	{
		base.OnInstanceCard(cardObj, parent, startPosition, localScale, rotation);

		gameObj.transform.localRotation = rotation;
		gameObj.name = "card_mau_binh";
	}

	public void OnMoveCardWithDelta(Vector3 toPosition, float time, float timeDelay, int indexCard, float delta)
	{
		// Spreads cards along x: with delta 50 and indexCard 3, the card lands 150 to the right of
		// toPosition.
		iTween.MoveTo(gameObj, iTween.Hash("x", toPosition.x + delta * indexCard, "y", toPosition.y, "islocal", true, "time", time, "delay", timeDelay, "onstart", "RotateCard", "onstarttarget", gameObj, "onstartparams", new object[] { cardId }));
	}

	public void OnMoveCardWithDelta(float localScale, Vector3 toPosition, float time, float timeDelay, int indexCard, float delta, int order)
	{
		// The callback array holds id, order and scale, in the order CardMauBinhTexture.RotateCard
		// unpacks them.
		iTween.MoveTo(gameObj, iTween.Hash("x", toPosition.x + delta * indexCard, "y", toPosition.y, "islocal", true, "time", time, "delay", timeDelay, "onstart", "RotateCard", "onstarttarget", gameObj, "onstartparams", new object[] { cardId, order, localScale }));
	}

	public override void OnMoveCard(Transform parent, Vector3 toPosition, float time, float timeDelay, int indexCard)
	{
		// Uses a fixed spacing of 50 between cards.
		OnMoveCardWithDelta(toPosition, time, timeDelay, indexCard, 50);
	}

	public override void OnShowCard(Vector3 toPosition, Vector3 toRotate, float time, float timeDelay, int idCard)
	{
		// The tween is used only to call SetCard with idCard on the card; the rotation is then set
		// directly.
		iTween.MoveTo(gameObj, iTween.Hash("onstart", "SetCard", "onstarttarget", gameObj, "onstartparams", idCard));
		gameObj.transform.localRotation = Quaternion.Euler(toRotate);
	}

	public void OnMoveCardClose(float localScale, Vector3 toPosition, float time, float timeDelay, int indexCard, float delta)
	{
		// On start, SetScaleCardOpposite rescales the card and removes its collider.
		iTween.MoveTo(gameObj, iTween.Hash("x", toPosition.x + delta * indexCard, "y", toPosition.y, "islocal", true, "time", time, "delay", timeDelay, "onstart", "SetScaleCardOpposite", "onstarttarget", gameObj, "onstartparams", localScale));
	}
}
