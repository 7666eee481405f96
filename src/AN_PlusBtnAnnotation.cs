/// <summary>
/// Annotation choices none, bubble or inline; ANNOTATION_NONE is default 0.
/// </summary>
public enum AN_PlusBtnAnnotation  {
	ANNOTATION_NONE,
	ANNOTATION_BUBBLE,
	ANNOTATION_INLINE
}
