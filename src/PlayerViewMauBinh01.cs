/*
 * Seat view that adds a face-down card counter. ShowNumberCard hides the counter for zero or
 * negative counts and shows the number otherwise. PlayerUp also swaps the info button for invite
 * and hides the counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerViewMauBinh01 : PlayerViewBase {

	public Image imgCardBlack;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	protected override void Update () {
	}

	public void ShowNumberCard(int number){

		if(imgCardBlack != null){

			if (number <= 0) {
				imgCardBlack.gameObject.SetActive (false);
			}
			else {
				imgCardBlack.gameObject.SetActive (true);
				imgCardBlack.GetComponentInChildren<Text> ().text = number.ToString();
			}

		}

	}

	public override void PlayerUp() {
		base.PlayerUp ();
		btnInfo.gameObject.SetActive (false);
		btnInvite.gameObject.SetActive (true);
		imgCardBlack.gameObject.SetActive (false);
	}
}
