using UnityEngine;

/// <summary>
/// Maps the game onto a circle: "length" is arc distance along the surface and "height" is distance
/// above it.
/// </summary>
public class FieldManager : MonoBehaviour
{
    [SerializeField]
	private float _surfaceRadius;
    public float SurfaceRadius { get { return _surfaceRadius; } }

    [SerializeField]
    private CameraFollow _camera;
    public CameraFollow CameraHolder { get { return _camera; } }
    
    /// <summary>
    /// Length of the field
    /// </summary>
    public float WorldLength { get { return 2 * Mathf.PI * _surfaceRadius; } } 
    
	/// <summary>
	/// Camera position along field
	/// </summary>
	public float CameraPosition { get { return _camera.CameraDistance; } }


    /// <summary>
    /// Convert the polar coordinates to the cartesian
    /// </summary>
    /// <param name="polar">Distance from start and height above the surface</param>
    public Vector3 ToCartesian(Vector2 polar)
	{
		return ToCartesian(polar.x, polar.y);
	}

    /// <summary>
    /// Convert the polar coordinates to the cartesian
    /// </summary>
    /// <param name="length">Distance from start</param>
    /// <param name="height">Height above the surface</param>
    public Vector3 ToCartesian(float length, float height = 0)
    {
        // Length 0 sits at the top (90 degrees), and increasing length moves clockwise.
        return H.PolarToCartesian(90f - LengthToAngle(length), SurfaceRadius + height) + transform.position;
    }

    /// <summary>
    /// Multiplyer, which is used to normalize all values to global
    /// </summary>
	public float ScaleFromMainField
	{
		get
		{
			// Ratio of this field's radius to the main field's radius; it is 1 on the main field
			// itself.
			return _surfaceRadius / Game.Field.SurfaceRadius;
		}
	}
	
    /// <summary>
    /// Convert cartesian coordinates to polar
    /// </summary>
    /// <param name="position">Cartesian position</param>
    /// <returns>Returns the height above the surface and the distance traveled</returns>
	public Vector2 ToPolar(Vector3 position)
	{
		float length, height;
		ToPolar(position, out length, out height);
		return new Vector2(length, height);
	}

    /// <summary>
    /// Convert cartesian coordinates to polar
    /// </summary>
    /// <param name="position">Cartesian position</param>
    /// <param name="length">Length</param>
    /// <param name="height">Height</param>
	public void ToPolar(Vector2 position, out float length, out float height)
	{
        float angle, sourceHeight;
        H.CartesianToPolar(position - (Vector2)transform.position, out angle, out sourceHeight);
		height = sourceHeight - SurfaceRadius;
		length = AngleToLength(90f - angle);
	}

    /// <summary>
    /// Calculation by angle of rotation quaternion
    /// </summary>
    /// <param name="angle">Angle</param>
    /// <returns>Quaternion</returns>
    public Quaternion RotationAngle(float angle)
    {
        return Quaternion.Euler(0, 0, -angle);
    }

    /// <summary>
    /// Calculate the quaternion corresponding to the rotation on a given distance
    /// </summary>
    /// <param name="length">Length</param>
    /// <returns>Quaternion</returns>
    public Quaternion RotationLength(float length)
	{
        return Quaternion.Euler(0, 0, -LengthToAngle(length));
	}

	/// <summary>
    /// Convert the angle to the corresponding length
	/// </summary>
	/// <param name="angle">Angle</param>
	/// <returns>Length</returns>
	public float AngleToLength(float angle)
	{
		return WorldLength * angle / 360;
	}

	/// <summary>
	/// Convert the length to the corresponding angle
	/// </summary>
    /// <param name="length">Length</param>
	/// <returns>Angle</returns>
	public float LengthToAngle(float length)
	{
        // One full circumference corresponds to 360 degrees; with radius 10, length 31.4 is about
        // 180 degrees.
        return length * 360 / (2 * Mathf.PI * _surfaceRadius);
	}

    /// <summary>
    /// Calculates the distance between the two distances
    /// </summary>
    /// <param name="distance1">First length</param>
    /// <param name="distance2">Second length</param>
    /// <returns>The distance</returns>
    public float DeltaDistance(float distance1, float distance2)
    {
        var angle1 = LengthToAngle(distance1);
        var angle2 = LengthToAngle(distance2);
        var deltaAngle = -Mathf.DeltaAngle(angle1, angle2);
        return AngleToLength(deltaAngle);
    }
}
