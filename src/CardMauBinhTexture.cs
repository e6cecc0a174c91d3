/*
 * Makes a dealt card that the player can rearrange in a hand, either by clicking it or by dragging
 * it onto another card. A click selects the card: it is raised to the top of its siblings,
 * enlarged, tinted and faded, and a second click undoes that. A drag makes the card follow the
 * mouse with a trigger collider and a temporary Rigidbody2D, so the trigger callbacks record the
 * card underneath in obSwap. On release the two cards exchange positions and sibling indices; with
 * no card underneath, the dragged card snaps back. posBegin and indexSiblingBegin hold each card's
 * resting slot, and every swap path exchanges them. The player-initiated swaps report the two card
 * ids through Gate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MVC.entrance;
using MVC.entrance.gate;
using MVC.interfaces;
using MVC.business;

public class CardMauBinhTexture : CardTexture
{
	/// <summary>
	/// Notification id sent through Gate with the two swapped card ids.
	/// </summary>
	private const uint UPDATE_SWAP_CARD_MAU_BINH = 312u;

	private bool isDrag;
	private bool isClick;
	private GameObject obSwap;
	/// <summary>
	/// Scale multiplier for a selected card, set in Start; with scaleDefault 1 a clicked card
	/// becomes 1.05.
	/// </summary>
	private float deltaScale;
	private bool canActive = true;
	/// <summary>
	/// Id reported in swap notifications and drawn by SetCard; it is set by RotateCard, OnShowCard
	/// or SetIDCard.
	/// </summary>
	private byte cardID = 99;

	/// <summary>
	/// World position of this card's resting slot; a cancelled drag returns here and swaps hand it
	/// to the other card.
	/// </summary>
	private Vector3 posBegin = Vector3.one;
	private Vector3 posMoveTo = Vector3.one;

	/// <summary>
	/// Sibling index the card goes back to after being raised to the top for a click or drag.
	/// </summary>
	private int indexSiblingBegin = -1;

	private CardFace curFace;
	private Image myImage;

	/// <summary>
	/// Stays 0 until RotateCard copies the dealt scale here; RevertLocalScale restores it.
	/// </summary>
	private float scaleDefault;

	public GameObject effectHover;        // hiệu ứng di chuyển lên - hướng dẫn click

	public override void Start()
	{
		// The base Start caches the Button component.
		base.Start();

		curFace = CardFace.FaceDown;
		posBegin = transform.position;
		indexSiblingBegin = transform.GetSiblingIndex();
		isClick = false;
		canActive = true;

		deltaScale = 1.05f;

		GetComponent<Button>().onClick.AddListener(() => { OnClickCard(); });
		myImage = GetComponent<Image>();
	}

	private void OnClickCard()
	{
		if (!canActive)
			return;

		if (isDrag)
			return;

		// First click: remember the slot, then move to index 999, which puts the card last among
		// its siblings so it draws on top.
		if (!isClick)
		{
			SetIndexSiblingBegin(transform.GetSiblingIndex());
			transform.SetSiblingIndex(999);

			transform.localScale = new Vector3(scaleDefault * deltaScale, scaleDefault * deltaScale, scaleDefault * deltaScale);
			// isClick is set before SetStateHover, so the hover tint applies but effectHover is
			// not switched on for a selected card.
			isClick = true;

			SetStateHover();

			// Must follow SetStateHover, whose new colour carries alpha 1 and would otherwise wipe
			// the fade.
			SetOpacityFade(0.7f);
		}
		else
		{
			// Second click: restore the slot. Because isClick is still true here, RevertState
			// resets only the colour, including alpha, and leaves effectHover as it is.
			transform.SetSiblingIndex(GetIndexSiblingBegin());
			RevertState();
			RevertLocalScale();
			isClick = false;
		}
	}

	/// <summary>
	/// Runs on each drag update. Any click selection is cancelled first, so a card is never
	/// selected and dragged at once.
	/// </summary>
	public void OnDrag()
	{
		if (!canActive)
			return;

		if (isClick)
		{
			RevertState();
			isClick = false;
			transform.SetSiblingIndex(GetIndexSiblingBegin());
			RevertLocalScale();
		}

		// Only the first update of a drag records the start position and slot, and raises the card
		// to the top.
		if (!isDrag)
		{
			SetOpacityFade(0.7f);
			SetPostionBegin(transform.position);
			SetIndexSiblingBegin(transform.GetSiblingIndex());
			transform.SetSiblingIndex(999);		
		}
			
		gameObject.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// Flattens z to 0 after the screen-to-world conversion so the card stays in the 2D plane.
		gameObject.transform.position = new Vector3(transform.position.x, transform.position.y, 0f);

		isDrag = true;

		// The trigger collider lets the card pass over others while OnTriggerStay2D still reports
		// them. The body is added once per drag, with gravity 0 so it does not fall.
		GetComponent<BoxCollider2D>().isTrigger = true;
		if (GetComponent<Rigidbody2D>())           // check add vào hay chưa
		{
			return;
		}
		gameObject.AddComponent<Rigidbody2D>();
		GetComponent<Rigidbody2D>().isKinematic = false;
		GetComponent<Rigidbody2D>().gravityScale = 0;
	}

	public void OnEndDrag()
	{
		if (!canActive)
			return;

		if (isClick)
		{
			RevertState();
			isClick = false;
		}

		// Restores full opacity after the 0.7 fade applied when the drag started.
		SetOpacityFade(1);

		GetComponent<BoxCollider2D>().isTrigger = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		if (!gameObject.GetComponent<Rigidbody2D>())
		{
			return;
		}
		
		// Removing the body ends trigger reporting until the next drag adds it back.
		Destroy(gameObject.GetComponent<Rigidbody2D>());

		// obSwap is the last card reported under this one. The target's hover tint is cleared
		// before the swap; with no target the card returns to its slot and sibling index.
		if (obSwap)
		{
			obSwap.GetComponent<CardMauBinhTexture>().RevertState();

			OnSwapOtherObject(obSwap);
		}
		else
		{
			transform.SetSiblingIndex(GetIndexSiblingBegin());
			transform.position = posBegin;
		}

		obSwap = null;
		isDrag = false;
	}

	/// <summary>
	/// iTween onstart callback that deals this card face up. obj holds the card id, the deal order
	/// and the target scale, in that order. The delay 0.01 * order staggers the turn, for example
	/// 0.03 s for order 3. After 0.25 s, half of the 0.5 s turn, the face is drawn and the resting
	/// position, slot and scaleDefault are captured.
	/// </summary>
	IEnumerator RotateCard(object[] obj)
	{
		byte carID = (byte)obj[0];
		int order = (int)obj[1];
		float localScale = (float)obj[2];

		iTween.RotateBy(gameObject, iTween.Hash("y", 0.5f, "time", 0.5f, "delay", 0.01 * order));
		yield return new WaitForSeconds(0.25f);
		gameObject.transform.localScale = new Vector3(localScale, localScale, 0f);
		cardID = carID;

		SetCard(carID);
		posBegin = transform.position;
		indexSiblingBegin = transform.GetSiblingIndex();
		curFace = CardFace.FaceUp;
		scaleDefault = transform.localScale.x;
	}

	/// <summary>
	/// Drop swap. This card takes the other's current position, and the other gets this card's old
	/// posBegin before that field is overwritten. The other's current index is stored as its slot
	/// so that OnSwapSiblingIndex can exchange both slots.
	/// </summary>
	private void OnSwapOtherObject(GameObject other)
	{
		if (!other)
		{
			return;
		}

		transform.position = other.gameObject.transform.position;
		other.GetComponent<CardMauBinhTexture>().SetPostionBegin(posBegin);
		other.transform.position = posBegin;
		posBegin = transform.position;
		other.GetComponent<CardMauBinhTexture>().SetIndexSiblingBegin(other.transform.GetSiblingIndex());

		OnSwapSiblingIndex(other);

		Gate.instance.sendNotification(UPDATE_SWAP_CARD_MAU_BINH, new object[] { cardID, other.GetComponent<CardMauBinhTexture>().cardID });
	}

	/// <summary>
	/// Click swap of this selected card with other. Both cards are locked with SetCanActive(false)
	/// and the other is deselected before the move. The notification is sent as soon as the move
	/// starts, not when it ends.
	/// </summary>
	public void OnSwapOtherObjectWhenClick(GameObject other)
	{
		if (!other)
			return;

		other.GetComponent<CardMauBinhTexture>().SetCanActive(false);
		SetCanActive(false);

		other.GetComponent<CardMauBinhTexture>().IsClick(false);
		other.transform.SetSiblingIndex(other.GetComponent<CardMauBinhTexture>().GetIndexSiblingBegin());

		OnSwapOtherObjectInOpposite(other, 0.5f);

		RevertState();
		other.GetComponent<CardMauBinhTexture>().RevertState();
		// Fades are reapplied here because RevertState sets the colour to white with alpha 1.
		SetOpacityFade(0.7f);
		other.GetComponent<CardMauBinhTexture>().SetOpacityFade(0.7f);

		Gate.instance.sendNotification(UPDATE_SWAP_CARD_MAU_BINH, new object[] { cardID, other.GetComponent<CardMauBinhTexture>().cardID });
	}

	/// <summary>
	/// Animates both cards into each other's place. They are raised to 998 and 999 so they pass
	/// over their neighbours, with this card on top. The other card's tween is 0.05 s shorter, so
	/// it arrives first: 0.5 gives 0.45, and a selected card forces 0.3 and 0.25. When this card's
	/// tween completes, iTween calls OnSwapSiblingIndex with other.
	/// </summary>
	public void OnSwapOtherObjectInOpposite(GameObject other, float DeltaTime)
	{
		if (!other)
		{
			return;
		}

		transform.SetSiblingIndex(999);
		other.GetComponent<CardMauBinhTexture>().SetIndexSiblingBegin(other.transform.GetSiblingIndex());
		other.transform.SetSiblingIndex(998);
		if (isClick)
		{
			other.GetComponent<CardMauBinhTexture>().SetCanActive(false);
			DeltaTime = 0.3f;
		}

		Vector3 posTemp = transform.position;

		iTween.MoveTo(gameObject, iTween.Hash("position", other.transform.position, "time", DeltaTime, "islocal", false, "oncomplete", "OnSwapSiblingIndex", "oncompleteparams", other));
		iTween.MoveTo(other, iTween.Hash("position", posTemp, "time", DeltaTime - 0.05f, "islocal", false));
		// The other card gets this card's posBegin before this card's posBegin is set to the spot
		// it is moving to.
		other.GetComponent<CardMauBinhTexture>().SetPostionBegin(posBegin);
		posBegin = other.transform.position;
	}

	/// <summary>
	/// Puts both cards back in their remembered slots and then exchanges them. For example, with
	/// this card at 2 and other at 5, this card ends at 5 and other at 2. The results become the
	/// new slots. For a click swap it also clears the fade, the selection and the enlarged scale.
	/// </summary>
	private void OnSwapSiblingIndex(GameObject other)
	{
		if (!other)
		{
			return;
		}

		other.transform.SetSiblingIndex(other.GetComponent<CardMauBinhTexture>().GetIndexSiblingBegin());
		transform.SetSiblingIndex(GetIndexSiblingBegin());

		int i = other.transform.GetSiblingIndex();
		int j = transform.GetSiblingIndex();
		transform.SetSiblingIndex(i);
		other.transform.SetSiblingIndex(j);

		indexSiblingBegin = transform.GetSiblingIndex();
		other.GetComponent<CardMauBinhTexture>().SetIndexSiblingBegin(other.transform.GetSiblingIndex());

		if(isClick)
		{
			SetOpacityFade(1);
			other.GetComponent<CardMauBinhTexture>().SetOpacityFade(1);
			isClick = false;
			other.GetComponent<CardMauBinhTexture>().RevertLocalScale();
			RevertLocalScale();
		}	
	}

	public void SetIndexSiblingBegin(int index)
	{
		indexSiblingBegin = index;
	}

	public int GetIndexSiblingBegin()
	{
		return indexSiblingBegin;
	}

	public void SetPostionBegin(Vector3 pos)
	{
		posBegin = pos;
	}

	/// <summary>
	/// Light grey tint with alpha 1; the hover effect is shown only when the card is not selected.
	/// </summary>
	public void SetStateHover()
	{
		GetComponent<Image>().color = new Color(0.9f, 0.9f, 0.9f);

		if (isClick)
		{
			return;
		}

		if (effectHover)
		{
			effectHover.SetActive(true);
		}
	}

	public void SetEffectShowCard()
	{
		// Darker grey tint; the alpha is reset to 1.
		GetComponent<Image>().color = new Color(0.7f, 0.7f, 0.7f);
	}

	/// <summary>
	/// White colour also restores alpha to 1. effectHover is hidden only when the card is not
	/// selected.
	/// </summary>
	public void RevertState()
	{
		GetComponent<Image>().color = Color.white;

		if (isClick)
		{
			return;
		}

		if (effectHover)
		{
			effectHover.SetActive(false);
		}
	}

	/// <summary>
	/// Targets are picked in OnTriggerStay2D instead, which keeps reporting while cards overlap.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D other)
	{

	}

	/// <summary>
	/// Leaving any overlapped collider drops the current target; OnTriggerStay2D picks one again if
	/// an overlap remains.
	/// </summary>
	private void OnTriggerExit2D(Collider2D other)
	{
		if (isDrag)
		{
			if (obSwap)
			{
				obSwap.GetComponent<CardMauBinhTexture>().RevertState();
				obSwap = null;
			}
		}
	}

	/// <summary>
	/// While dragging, the most recently reported overlapping card becomes the target. Switching
	/// targets moves the hover tint to the new one.
	/// </summary>
	private void OnTriggerStay2D(Collider2D other)
	{
		if (isDrag)
		{
			if (obSwap)
			{
				if (obSwap != other.gameObject)
				{
					obSwap.GetComponent<CardMauBinhTexture>().RevertState();
					obSwap = other.gameObject;
					obSwap.GetComponent<CardMauBinhTexture>().SetStateHover();
				}
			}
			else
			{
				obSwap = other.gameObject;
				obSwap.GetComponent<CardMauBinhTexture>().SetStateHover();
			}
		}
	}

	public void SetCanActive(bool x)
	{
		canActive = x;
	}

	public bool IsDrag()
	{
		return isDrag;
	}

	public bool IsClick()
	{
		return isClick;
	}

	public void IsClick(bool x)
	{
		isClick = x;
	}

	/// <summary>
	/// Reveals a face-down card with a 2 s half turn, staggered by 0.05 s per order, for example
	/// 0.2 s for order 4. DelayToSetCard draws the face once the turn starts. The card is locked
	/// either way.
	/// </summary>
	public void OnShowCard(byte idCard, int order, int binhLung)
	{
		RevertState();

		if (curFace == CardFace.FaceDown)
		{
			cardID = idCard;
			curFace = CardFace.FaceUp;
			iTween.RotateBy(gameObject, iTween.Hash("y", 0.5f, "time", 2f, "delay", order * 0.05f, "onstart", "DelayToSetCard"));
		}

		canActive = false;
	}

	public void RevertLocalScale()
	{
		// Restores x and y to scaleDefault; z is set to 0, as with the other scales in this class.
		transform.localScale = new Vector3(scaleDefault, scaleDefault, 0f);
	}

	IEnumerator DelayToSetCard()
	{
		yield return new WaitForSeconds(0.25f);
		SetCard(cardID);
	}

	public void SetIDCard(byte x)
	{
		cardID = x;
	}

	/// <summary>
	/// iTween onstart callback from MauBinhCard.OnMoveCardClose. After 0.05 s it sets the scale and
	/// removes the BoxCollider2D, so the card stops taking part in trigger overlaps.
	/// </summary>
	IEnumerator SetScaleCardOpposite(float localScale)
	{
		yield return new WaitForSeconds(0.05f);
		transform.localScale = new Vector3(localScale, localScale, 0f);
		Destroy(gameObject.GetComponent<BoxCollider2D>());
	}

	public void SetOpacityFade(float x)
	{
		// The Image is fetched here when Start has not cached it yet, for example when another
		// card calls this method first.
		if (!myImage)
			myImage = GetComponent<Image>();

		Color colorTemp = myImage.color;
		colorTemp.a = x;
		myImage.color = colorTemp;
	}

	/// <summary>
	/// Moves result cards into three rows: indices 0–4 and 5–9 hold five cards, 10–12 hold three. x
	/// holds the row and y holds the column minus one. For index 7, row 1, column 2 and y 1, so the
	/// card moves by spaceX*4+deltaX across and spaceY+deltaY up. For index 11, the move is
	/// spaceX*3+deltaX across and 2*spaceY+deltaY up. Indices 13 and above get only the scale.
	/// </summary>
	public void MoveCardResult(float localScale, float time, float deltaX, float deltaY, int index, float spaceX, float spaceY)
	{
		transform.localScale = new Vector3(localScale, localScale, 0f);

		int x = 0;
		int y = 0;
		if (index >= 10 && index < 13)
		{
			index = index - 10;
			x = 2;
			y = index % 3 - 1;
			iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + spaceX * (3 - y) + deltaX, "y", transform.position.y + x * spaceY + deltaY, "islocal", true, "time", time));
		}
		else if (index < 5)
		{
			y = index % 5 - 1;
			iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + spaceX * (5 - y) + deltaX, "y", transform.position.y + x * spaceY + deltaY, "islocal", true, "time", time));
		}
		else if (index >= 5 && index < 10)
		{
			index = index - 5;
			x = 1;
			y = index % 5 - 1;
			iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + spaceX * (5 - y) + deltaX, "y", transform.position.y + x * spaceY + deltaY, "islocal", true, "time", time));
		}
	}

	/// <summary>
	/// Same exchange of position and slot as the drop swap, but without sending a notification.
	/// </summary>
	public void OnSwapWhenShowCardResult(GameObject other)
	{
		if (!other)
		{
			return;
		}

		transform.position = other.gameObject.transform.position;
		other.GetComponent<CardMauBinhTexture>().SetPostionBegin(posBegin);
		other.transform.position = posBegin;
		posBegin = transform.position;
		other.GetComponent<CardMauBinhTexture>().SetIndexSiblingBegin(other.transform.GetSiblingIndex());

		OnSwapSiblingIndex(other);
	}
}
