/// <summary>
/// Wraps a single port id byte.
/// </summary>
public class PortModel
{
	public PortModel(){}
	public byte portId{get;set;}
}
