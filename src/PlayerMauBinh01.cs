/*
 * Player model that adds public result flags, a total, a finished flag and a target string to the
 * shared player base.
 */
using UnityEngine;

public class PlayerMauBinh01 : PlayerBase {

	public bool isBinhLung;
	public bool isMauThau;
	public int totalPoint;
	public bool isThuaSapHam;
	public bool isThangSapHam;
	public bool xepBaiXong;
	public string target;

	public PlayerMauBinh01(ESide side, UserInfo info) : base(side, info)
	{
	}

}
