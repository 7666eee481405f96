/// <summary>
/// Scope codes: FRIENDS is 0 and the default, GLOBAL is 1.
/// </summary>
public enum GK_CollectionType {
	FRIENDS = 0, 
	GLOBAL = 1
}
