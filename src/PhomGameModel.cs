/*
 * Phom game data in three layers: DataPhomModel holds one update's details, AllDataPhomModel holds
 * the whole table, and UpdateGamePhomModel pairs the two and adds lookups over allData.players.
 * Both GetGameState methods map byte codes 0, 1, 2, 3, 5, 6 and 7 to PhomGameState and send 4 or
 * any unknown code to PGS_NONE. Every lookup scans its array linearly and returns the first match
 * by exact, case-sensitive name; a miss returns null, or 52 for the picked card. The array being
 * scanned must be non-null, since foreach over a null array throws NullReferenceException.
 */
using UnityEngine;
public class DataPhomModel
{
    public DataPhomModel()
    {
    }
    public bool acceptUTron{get;set;}
	public string currency{get;set;}

    /// <summary>
    /// Matches the codes through a switch; the order of cases does not matter because each case
    /// returns at once.
    /// </summary>
    public PhomGameState GetGameState()
    {
        switch(gameState){
            case 0:
                    return PhomGameState.PGS_NONE;
                break;
            case 1: 
                    return PhomGameState.PGS_WAIT_FOR_PLAYER;
                break;
            case 7: 
                    return PhomGameState.PGS_FINISH;

                break;
            case 6:
                    return PhomGameState.PGS_FINALIZING;
                break;
            case 5: 
                    return PhomGameState.PGS_PLAYING;

                break;
            case 3:
                    return PhomGameState.PGS_DEALING;
                break;
            case 2: 
                    return PhomGameState.PGS_WAIT_FOR_DEALING;
                break;
            default:
                    return PhomGameState.PGS_NONE;
                break;
        }
    }
    /// <summary>
    /// Per-player data tied to this update, separate from allData.players in UpdateGamePhomModel.
    /// </summary>
    public PlayerPhomModel[] players{get;set;}

	public bool acceptSend{get;set;}
	public int turnTime{get;set;}
	public int betting{get;set;}
	public bool acceptUKhan {get;set;}
	public string userName {get;set;}
	public bool canU {get;set;}
	public bool isChot{get;set;}
	public byte action{get;set;}
	public byte gameState{get;set;}
	public long time{get;set;}
	public byte card{get;set;}
	public bool canTake{get;set;}
	public string targetPlayer{get;set;}
	
    public string sourcePlayer{get; set;}
    public long money{get; set;}
	public bool isTaiLuot{get;set;}
	public bool isRotate{get;set;}
	public string taiLuotPlayer{get;set;}
	public PlayerPhomModel[] sendablePhomList{get;set;}
	public string dealer{get;set;}
	public Sfs2X.Util.ByteArray cards{get;set;}
	/// <summary>
	/// One ByteArray per phom, while cards above is a single ByteArray.
	/// </summary>
	public Sfs2X.Util.ByteArray[] phomList{get;set;}
}
public class AllDataPhomModel
{
    public AllDataPhomModel()
    {
    }

    public PlayerPhomModel[] players{get;set;}
    public PlayerPhomModel[] quittedPlayers{get;set;}

    /// <summary>
    /// Returns the first player whose rank equals Rank; with ranks 1, 2, 3 and Rank 4 nothing
    /// matches and null is returned.
    /// </summary>
    public string GetUserNameWithRank(int Rank)
    {
        foreach(PlayerPhomModel item in players)
        {
            if(item.rank == Rank)
            {
                return item.userName;
            }
        }

        return null;
    }

    public byte gameState{get;set;}

    /// <summary>
    /// Code 4 and unknown codes give PGS_NONE.
    /// </summary>
    public PhomGameState GetGameState()
    {
        // Same code-to-state mapping as DataPhomModel.GetGameState, written as an if chain; a
        // change to the codes must be made in both.
        if(gameState == 0)
        {
            return PhomGameState.PGS_NONE;
        }
        else if (gameState == 1)
        {
            return PhomGameState.PGS_WAIT_FOR_PLAYER;
        }
        else if (gameState == 2)
        {
            return PhomGameState.PGS_WAIT_FOR_DEALING;
        }
        else if (gameState == 3)
        {
            return PhomGameState.PGS_DEALING;
        }
        else if (gameState == 5) 
        {
            return PhomGameState.PGS_PLAYING;
        }
        else if (gameState == 6)
        {
            return PhomGameState.PGS_FINALIZING;
        }
        else if (gameState == 7)
        {
            return PhomGameState.PGS_FINISH;
        }
        return PhomGameState.PGS_NONE;
    }

    public long time{get;set;}

    /// <summary>
    /// Exact string equality on userName; with duplicate names the earlier player in the array is
    /// returned.
    /// </summary>
    public PlayerPhomModel GetPlayerModel(string name){
        foreach(PlayerPhomModel player in players)
        {
            if(player.userName == name)
            {
                return player;
            }
        }
        return null;
    }
    public byte nNocCards{get;set;}
}
public class UpdateGamePhomModel : ModelBase{
    public UpdateGamePhomModel(){}

    public AllDataPhomModel allData{get;set;}
    public DataPhomModel data{get;set;}

	/// <summary>
	/// Scans players in array order and returns the last byte of the first non-empty pickedCards;
	/// for A with none and B with [5, 17] it returns 17. Gives 52 when no player has picked cards.
	/// </summary>
	public byte GetPickCardCur(){
		foreach (var item in allData.players) {
			// The nested null check stops the Bytes access on players whose pickedCards is unset.
			if(item.pickedCards != null)
			if(item.pickedCards.Bytes.Length >0){
				return item.pickedCards.Bytes [item.pickedCards.Bytes.Length -1];
			}
		}
		return 52;
	}

	/// <summary>
	/// Returns the named player's takenCards bytes only when non-empty, so an unknown name and a
	/// player with no taken cards both give null.
	/// </summary>
	public byte[] GetTakeCardsWithName(string name){
		foreach (var item in allData.players) {
			if(item.takenCards!=null && item.userName == name)
			if(item.takenCards.Bytes.Length >0){
				return item.takenCards.Bytes;
			}
		}
		return null;
	}

	//DataPhomModel inTurnData--UpdateGame
	public DataPhomModel GetDataInTurnWithUserName(string name){
		// A player with the right name but null inTurnData is skipped and scanning continues,
		// ending in null if no other entry matches.
		foreach (var item in allData.players) {
			if(item.inTurnData!=null && item.userName == name)
				return item.inTurnData;
		}
		return null;
	}
}
