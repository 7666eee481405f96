/// <summary>
/// Yes/No choice; Yes is the default value 0, No is 1.
/// </summary>
public enum AN_Bool {
	Yes,
	No
}
