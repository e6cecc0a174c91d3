/*
 * Declares two unrelated types named PlayerPhomModel: an empty one inside the AssemblyCSharp
 * namespace and a populated one in the global namespace. PlayerPhomAddModel is also declared
 * globally, so its player property binds to the global type. The global PlayerPhomModel stores
 * state codes as raw bytes and converts them to enums only when asked.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// This namespaced type has no members and is a different type from the global PlayerPhomModel
	/// below; code outside the namespace does not see it without qualification.
	/// </summary>
	public class PlayerPhomModel
	{
		public PlayerPhomModel ()
		{
		
		}
	}
}

public class PlayerPhomAddModel : ModelBase{
    public PlayerPhomAddModel(){}    
    /// <summary>
    /// Resolves to the global PlayerPhomModel, since this class sits outside the AssemblyCSharp
    /// namespace.
    /// </summary>
    public PlayerPhomModel player{get;set;}
}


public class PlayerPhomModel{
    public PlayerPhomModel(){}    

    public string userName{get;set;}
    /// <summary>
    /// Raw state code; compare through GetState, which gives unknown values a fallback.
    /// </summary>
    public byte state{get;set;}
    public byte slot{get;set;}
    public string currency{get; set;}
    public string avatar{get;set;}
    public bool isMaster{get;set;}

    public string displayName{get; set;}
    public long money{get;set;}
    /// <summary>
    /// Codes 0 to 5 map one to one, in order, from SPP_Waiting to SPP_Finish; code 6 and any other
    /// value give SPP_None, so a state of 9 reads the same as 6.
    /// </summary>
    public StatePlayerPhom GetState()
    {
        if(state == 0)
        {
            return StatePlayerPhom.SPP_Waiting;
        }
        else if (state ==1)
        {
            return StatePlayerPhom.SPP_Ready;
        }
        else if(state == 2)
        {
            return StatePlayerPhom.SPP_InTurn;
        }
        else if(state == 3)
        {
            return StatePlayerPhom.SPP_OutTurn;
        }
        else if(state == 4)
        {
            return StatePlayerPhom.SPP_WaitForTurn;
        }
        else if(state == 5)
        {
            return StatePlayerPhom.SPP_Finish;
        }
        else if(state == 6)
        {
            return StatePlayerPhom.SPP_None;
        }

        return StatePlayerPhom.SPP_None;
    }
    public byte handSize{get;set;}
    public byte inTurnState{get;set;}
    /// <summary>
    /// Codes 0 to 3 map to the four in-turn steps; any other value, such as 4 or 255, gives
    /// ITSP_None.
    /// </summary>
    public InTurnStatePhom GetInTurnState()
    {
        if (inTurnState == 0)
        {
            return InTurnStatePhom.ITSP_PickOrTakeCard;
        }
        else if (inTurnState == 1)
        {
            return InTurnStatePhom.ITSP_Discard;
        }
        else if (inTurnState == 2)
        {
            return InTurnStatePhom.ITSP_ShowOff;
        }
        else if (inTurnState == 3)
        {
            return InTurnStatePhom.ITSP_Sent;
        }
        else {
            return InTurnStatePhom.ITSP_None;
        }
    }
    public int rank{get;set;}
    public byte card{get;set;}
    public DataPhomModel inTurnData{get;set;}  //inTurnData
	/// <summary>
	/// One ByteArray per phom, unlike the single ByteArray fields that follow.
	/// </summary>
	public Sfs2X.Util.ByteArray[] phomList{get;set;}
	public Sfs2X.Util.ByteArray pickedCards{get;set;}
	public Sfs2X.Util.ByteArray takenCards{ get; set; }
	public Sfs2X.Util.ByteArray trash{get;set;}
	public Sfs2X.Util.ByteArray cards{get;set;}
}
