/// <summary>
/// Six dialog outcomes numbered 0 to 5, YES being the default.
/// </summary>
public enum AndroidDialogResult  {
	YES,
	NO,
	RATED,
	REMIND,
	DECLINED, 
	CLOSED
}
