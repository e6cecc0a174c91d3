using UnityEngine;

/// <summary>
/// A card on the table: gameObj is its view, which the tweens drive.
/// </summary>
public class CardBase : ICard
{
    public GameObject gameObj;

    public byte cardId { get; set; }

    public virtual void OnInstanceCard(GameObject cardObj, Transform parent, Vector3 startPosition, Vector3 localScale, Quaternion rotation)
    {
        gameObj = GameObject.Instantiate(cardObj) as GameObject;
        gameObj.transform.SetParent(parent);
        gameObj.transform.localPosition = startPosition;
        gameObj.transform.localScale = localScale;
        gameObj.transform.localRotation = rotation;
    }

    /// <summary>
    /// Moves the card and turns it face up on the way; the parameters are the ones
    /// CardTexture.RotateCard reads, in its order.
    /// </summary>
    public virtual void OnMoveCard(Transform parent, Vector3 toPosition, float time, float timeDelay, int indexCard)
    {
        iTween.MoveTo(gameObj, iTween.Hash("position", toPosition, "islocal", true, "time", time, "delay", timeDelay, "onstart", "RotateCard", "onstarttarget", gameObj, "onstartparams", new object[] { parent, toPosition, time, timeDelay, indexCard, cardId }));
    }

    public virtual void OnShowCard(Vector3 toPosition, Vector3 toRotate, float time, float timeDelay, int idCard)
    {
        cardId = (byte)idCard;
        iTween.MoveTo(gameObj, iTween.Hash("position", toPosition, "islocal", true, "time", time, "delay", timeDelay, "onstart", "SetCard", "onstarttarget", gameObj, "onstartparams", idCard));
        gameObj.transform.localRotation = Quaternion.Euler(toRotate);
    }

    public virtual void OnClickCard()
    {
    }

    public virtual void OnDragCard()
    {
    }
}
