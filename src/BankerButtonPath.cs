/*
 * Moves this object along the path transforms from Start, at a linear pace, one lap every 7
 * seconds, looping.
 */
using UnityEngine;

public class BankerButtonPath : MonoBehaviour {

    public Transform[] path;

	// Use this for initialization
	void Start () {
        tween();
	}
	
    void tween()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("path", path, "time", 7, "movetopath", true, "easetype", "linear", "looptype", "loop"));
    }
}
