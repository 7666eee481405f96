/// <summary>
/// Thumbnail or full-size photo capture, with Thumbnail as default 0.
/// </summary>
public enum AN_CameraCaptureType {
	Thumbnail,
	FullSizePhoto
}
