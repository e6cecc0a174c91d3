/*
 * FinishViewModel gathers a XocDia finish for display: bets per slot, dice bytes, final money and
 * the FinishXocDiaModel result, which holds per-player and banker exchanges with dice and winning
 * pots as raw ByteArrays.
 */
using System.Collections.Generic;
public class FinishViewModel
{
    public FinishViewModel(){}
    /// <summary>
    /// Keyed by slot byte, with the amount bet as the value.
    /// </summary>
    public Dictionary<byte, long> slotBetting{get;set;}
    public byte[] dices{get;set;}
    public long moneyFinish{get;set;}
    public FinishXocDiaModel result{get;set;}
}
public class FinishXocDiaModel : ModelBase
{
    public FinishXocDiaModel(){}
    public FinishPlayerModel[] players{get;set;}

    public long time{get;set;}
	public FinishPlayerModel banker{get;set;}
	public Sfs2X.Util.ByteArray dices{get;set;}
	public Sfs2X.Util.ByteArray potWin{get;set;}
}
