/*
 * Draws a playing card from a numeric id, or shows its back, on layered Image components using
 * sprite arrays set in the Inspector. Awake finds the scene objects PortCard and PortCardPick,
 * whose local y values are the resting and raised heights used by OnPickCard and DownCard. The
 * coroutines are animation steps that iTween callbacks start by method name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardTexture : MonoBehaviour
{
	/// <summary>
	/// Holds the id drawn last, reduced mod 52, or 100 if no face has been drawn.
	/// </summary>
	public byte cardValue = 100;

	public Image backgroundCard;
	public Image bigTexture;
	public Image bigJQKTexture;
	public Image rankTexture;
	public Image suitTexure;

	public Sprite img_font;
	public Sprite img_back;
	public Sprite[] SuitCard_Small;
	public Sprite[] SuitCard_Big;
	public Sprite[] ImageJQK;
	public Sprite[] RankCard;
	public List<Sprite> lstEfect;

	private Button buttonCard;

	/// <summary>
	/// When true, OnPickCard does nothing.
	/// </summary>
	public bool DisibleClickCard = false;

	private GameObject portCard;
	private GameObject portCardPick;

	private void Awake()
	{
		portCard = GameObject.Find("PortCard");
		portCardPick = GameObject.Find("PortCardPick");
	}

	public virtual void Start()
	{
		buttonCard = GetComponent<Button>();
	}

	/// <summary>
	/// Moves the card to the raised or resting height over 0.1 s, with ShakeCard run when the move
	/// starts. The value read first is always overwritten.
	/// </summary>
	public void OnPickCard(bool isPick)
	{
		if (DisibleClickCard)
		{
			return;
		}

		float postionCard = gameObject.transform.localPosition.y;

		if (isPick)
		{
			postionCard = portCardPick.transform.localPosition.y;
		}
		else
		{
			postionCard = portCard.transform.localPosition.y;
		}

		iTween.MoveTo(gameObject, iTween.Hash("y", postionCard, "time", 0.1f, "easeType", "easeInQuart", "islocal", true, "onstart", "ShakeCard", "onstarttarget", gameObject, "onstartparams", gameObject));                                // hiệu ứng nhảy  
	}

	public void SetCardBlack()
	{
		backgroundCard.sprite = img_back;
		bigTexture.gameObject.SetActive(false);
		suitTexure.gameObject.SetActive(false);
		rankTexture.gameObject.SetActive(false);
		bigJQKTexture.gameObject.SetActive(false);
	}

	public void DownCard()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", portCard.transform.localPosition.y, "time", 0.5f, "easeType", "easeInQuart", "islocal", true));
	}

	/// <summary>
	/// Tilts the card to 350° on z and grows it to 0.7. After 0.2 s it shrinks it to 0.5 and sets
	/// it upright.
	/// </summary>
	IEnumerator ShakeCard(GameObject obj)
	{
		iTween.RotateTo(obj, iTween.Hash("z", 350, "time", 0.1f, "islocal", true));
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 0.7f), "islocal", true, "time", 0.1f));
		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "islocal", true, "time", 0.1f));
		iTween.RotateTo(obj, iTween.Hash("z", 0, "time", 0.01f, "islocal", true));
	}

	/// <summary>
	/// Negative ids are ignored and larger ids wrap, so 53 draws as 1. The suit index is id % 4 and
	/// the rank is id / 4. Each rank has two rank sprites, chosen by suit pair. Ranks 10–12 use
	/// ImageJQK in place of the big suit sprite. Examples: id 45 gives suit 1, rank 11, rank sprite
	/// 23 and ImageJQK[2]; id 9 gives suit 1, rank 2, rank sprite 5 and SuitCard_Big[1].
	/// </summary>
	public void SetCard(int cardId)
	{
		if (cardId < 0)
		{
			return;
		}

		cardId = cardId % 52;

		int value = cardId % 4;
		int rank = cardId / 4;

		int rankIndex = rank * 2 + value / 2;
		backgroundCard.sprite = img_font;
		bigTexture.gameObject.SetActive(true);

		if (cardId / 4 >= 10 && cardId / 4 <= 12)
		{
			if (value < 2)
			{
				bigJQKTexture.sprite = ImageJQK[(cardId / 4 - 10) * 2];
			}
			else
			{
				bigJQKTexture.sprite = ImageJQK[(cardId / 4 - 10) * 2 + 1];
			}


			bigTexture.gameObject.SetActive(false);
			bigJQKTexture.gameObject.SetActive(true);
			bigJQKTexture.SetNativeSize();
		}
		else
		{
			bigTexture.sprite = SuitCard_Big[value];
			bigJQKTexture.gameObject.SetActive(false);
		}

		bigTexture.SetNativeSize();

		rankTexture.gameObject.SetActive(true);
		rankTexture.sprite = RankCard[rankIndex];

		suitTexure.gameObject.SetActive(true);
		suitTexure.sprite = SuitCard_Small[value];
		suitTexure.SetNativeSize();

		cardValue = (byte)cardId;
	}

	/// <summary>
	/// Only the card id is used from the callback parameters. The face is drawn 0.25 s into the 0.5
	/// s turn.
	/// </summary>
	IEnumerator RotateCard(object[] obj)
	{
		Transform parent = obj[0] as Transform;
		Vector3 toPosition = (Vector3)obj[1];
		float time = (float)obj[2];
		float timeDelay = (float)obj[3];
		int indexCard = (int)obj[4];
		byte carID = (byte)obj[5];

		iTween.RotateBy(gameObject, iTween.Hash("y", 0.5f, "easeType", "easeInOutBack", "time", 0.5f));
		yield return new WaitForSeconds(0.25f);
		SetCard(carID);
	}

	/// <summary>
	/// Pulses the object up to scale 1, then back down to 0.4.
	/// </summary>
	IEnumerator HandlerScaleCard(GameObject obj)
	{
		yield return new WaitForSeconds(0.05f);

		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.1f, "easetype", "easeInOutQuad"));

		yield return new WaitForSeconds(0.2f);
		iTween.ScaleTo(obj, iTween.Hash("scale", new Vector3(0.4f, 0.4f, 0.4f), "time", 0.2f, "easetype", "easeInOutQuad"));
	}

	public void HideCard(GameObject card)
	{
		card.SetActive(false);
	}

	/// <summary>
	/// Deactivates this card 15 seconds after the coroutine starts.
	/// </summary>
	public IEnumerator HideCardBaCay(float id)
	{
		yield return new WaitForSeconds(15);
		gameObject.SetActive(false);
	}

	IEnumerator RotateCardBaCay(int carID)
	{
		iTween.RotateTo(gameObject, iTween.Hash("y", 0.5f, "easeType", "easeInOutBack", "time", 0.5f));
		yield return new WaitForSeconds(0.25f);
		SetCard(carID);
	}

	/// <summary>
	/// Turns the card and, after 0.5 s, hides the face layers and shows the back. The check skips
	/// that step if the card was destroyed during the wait.
	/// </summary>
	public IEnumerator FaceDownCard()
	{
		iTween.RotateTo(gameObject, iTween.Hash("y", 0.5f, "easeType", "easeInOutBack", "time", 1f));

		yield return new WaitForSeconds(0.5f);
		if (!backgroundCard.IsDestroyed())
		{
			iTween.RotateTo(gameObject, iTween.Hash("y", 0.5f, "easeType", "easeInOutBack", "time", 1f));
			bigTexture.gameObject.SetActive(false);
			rankTexture.gameObject.SetActive(false);
			suitTexure.gameObject.SetActive(false);
			bigJQKTexture.gameObject.SetActive(false);

			backgroundCard.sprite = img_back;
		}
	}
}
