using UnityEngine;
using DG.Tweening;

public class EffectWin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Scales up to 1.65 once a second and loops until the object is destroyed.
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 1.65f, "y", 1.65f, "time", 1f, "looptype", iTween.LoopType.loop, "easeType", iTween.EaseType.linear));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
