/// <summary>
/// Update of one named field of a user, with its data type, currency and a long value.
/// </summary>
public class UpdateUserInfoPhomModel : ModelBase{
    public UpdateUserInfoPhomModel(){}
		public string userName{get;set;}
		public string currency{get;set;}
		public string field{get;set;}
		public string dataType{get;set;}
    public long value{get;set;}
}
