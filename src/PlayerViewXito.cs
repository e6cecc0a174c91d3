/*
 * Seat view for a table with many betting actions. After the base setup, Start maps each action
 * code to its badge object so callers can look badges up by byte. DeActiveAllObject hides every
 * badge, including the ones left out of the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UI = Utility.UI;
using DG.Tweening;
using UnityEngine.UI;

public class PlayerViewXito : PlayerViewTLMN {

	public Transform[] typeChips;

	public GameObject objTo;
	public GameObject objToTatCa;
	public GameObject objTo12;
	public GameObject objTo14;
	public GameObject objToX2;
	public GameObject objTheo;
	public GameObject objNhuong;
	public GameObject objUpBo;
	public GameObject objThang;
	public GameObject objBoss;
	public GameObject objChoiTatTay;

	public GameObject currentBetting;


	public GameObject objMoneyExchange;

	public Hashtable hashChips = new Hashtable();

	public Dictionary<byte,GameObject> objTypeBettings;


	public override void Start ()
	{
		base.Start ();

		objTypeBettings = new Dictionary<byte,GameObject> ();

		// Dictionary.Add throws on a repeated key, so the eight action codes must all differ.
		// objThang, objBoss and objChoiTatTay are not mapped and can only be reached through their
		// fields.
		objTypeBettings.Add ((byte)EnumTypeXito.TO, objTo);
		objTypeBettings.Add ((byte)EnumTypeXito.TGT, objToTatCa);
		objTypeBettings.Add ((byte)EnumTypeXito.TO_1_2, objTo12);
		objTypeBettings.Add ((byte)EnumTypeXito.TO_1_4, objTo14);
		objTypeBettings.Add ((byte)EnumTypeXito.TOX2, objToX2);
		objTypeBettings.Add ((byte)EnumTypeXito.UPBO, objUpBo);
		objTypeBettings.Add ((byte)EnumTypeXito.THEO, objTheo);
		objTypeBettings.Add ((byte)EnumTypeXito.NHUONG, objNhuong);

	}

	public void DeActiveAllObject()
	{
		objTo.SetActive(false);
		objToTatCa.SetActive(false);
		objTo12.SetActive(false);
		objTo14.SetActive(false);
		objToX2.SetActive(false);
		objTheo.SetActive(false);
		objNhuong.SetActive(false);
		objUpBo.SetActive(false);
		objThang.SetActive(false);
		objBoss.SetActive(false);
		objChoiTatTay.SetActive (false);
		
	}




	/// <summary>
	/// This hides the base ShowMoneyExchange instead of overriding it, so calls through a
	/// PlayerViewTLMN reference still run the tweened version. This one shows the panel and plain
	/// text, with no color tags and no animation.
	/// </summary>
	public void ShowMoneyExchange(long moneyEx)
	{
		objMoneyExchange.SetActive (true);
		lblMoneyExchange.gameObject.SetActive (true);
		string strmoneyex = moneyEx > 0 ? "+" + Utility.Convert.Chip (moneyEx) : Utility.Convert.Chip (moneyEx);
		lblMoneyExchange.text = strmoneyex;

	}
		
}
