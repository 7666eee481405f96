/// <summary>
/// Image format choice, with JPG as the default value 0.
/// </summary>
public enum AndroidCameraImageFormat {
	JPG,
	PNG
}
