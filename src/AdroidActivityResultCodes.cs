/// <summary>
/// RESULT_OK is -1, so the default value 0 means RESULT_CANCELED.
/// </summary>
public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
