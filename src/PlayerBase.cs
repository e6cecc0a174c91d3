using System.Collections.Generic;

using Sfs2X.Entities.Data;

//PlayerBase cho các game
public abstract class PlayerBase : IPlayer
{
	protected ESide currentSide;

	//cần thiết cho tất cả các game
	protected UserInfo infoPlayer;

	//cần thiết cho tất cả các game
	private bool _ismaster;

	//cần thiết cho tất cả các game
	private byte _state;

	//cần thiết cho tất cả các game
	private bool _inTurn;

	//cần thiết cho tất cả các game
	private int _slot;

	//cần thiết cho tất cả các game
	private int _point;

	//cần thiết cho tất cả các game
	private List<ICard> cards = new List<ICard>();

	/// <summary>
	/// Side and info are stored as given; master, state, turn, slot and point start at their
	/// defaults until set.
	/// </summary>
	public PlayerBase(ESide side, UserInfo info)
	{
		currentSide = side;
		infoPlayer = info;
	}

	public ESide mSide
	{
		get { return currentSide; }
	}

	//cần thiết cho tất cả các game
	public List<ICard> playerCards
	{
		// The setter replaces the list itself, so anyone holding the old list no longer sees this
		// player's cards.
		get { return cards; }
		set { cards = value; }
	}

	//cần thiết cho tất cả các game
	public UserInfo playerInfo
	{
		get { return infoPlayer; }
	}

	//cần thiết cho tất cả các game
	public bool isMaster
	{
		get { return _ismaster; }
	}

	//cần thiết cho tất cả các game
	public byte playerState
	{
		get {
			return _state;
		}
		set {
			_state = value;
		}
	}

	//cần thiết cho tất cả các game
	public bool inTurn
	{
		get { return _inTurn; }
		set{ _inTurn = value;}
	}

	//cần thiết cho tất cả các game
	public int slotServer
	{
		get { return _slot; }
		set{ _slot = value; }
	}

	public int point {
		get {
			return _point;
		}
		set {
			_point = value;
		}
	}

	/// <summary>
	/// Moves the player to another seat side without touching any other state.
	/// </summary>
	public void ChangeSide(ESide side)
	{
		currentSide = side;
	}

	//cần thiết cho tất cả các game
	public virtual void OnProcessData(SFSObject obj)
	{

	}

	//cần thiết cho tất cả các game
	public virtual void UpdateInfo(UserInfo info)
	{
		infoPlayer = info;
	}

	//cần thiết cho tất cả các game
	public virtual void SetMaster()
	{
		// Once set, master is never cleared here; a new PlayerBase starts as non-master.
		_ismaster = true;
	}
}
