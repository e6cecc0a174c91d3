using UnityEngine;
using  MVC.entrance.gate;
using  MVC.interfaces;
using  MVC.commands;


public class BuyMoneyJoinManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
