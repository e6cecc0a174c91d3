/// <summary>
/// Hall listing: an array of HallRoomModel rooms.
/// </summary>
public class HallModel : ModelBase {
    public HallModel(){}
	public HallRoomModel[] rooms{get;set;}
}
