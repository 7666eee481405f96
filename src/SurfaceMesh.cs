/*
 * Builds a jittered ring mesh around the field's surface radius in Awake. GeneratePoints places
 * LinesCount points around a full circle, each with an inner and an outer partner. GenerateMesh
 * joins each point to the next with a quad and wraps the last back to the first. The radius comes
 * from a FieldManager on this object, or else from the game's field.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SurfaceMesh : MonoBehaviour
{
	[SerializeField]
	private int LinesCount;

	[SerializeField]
	private Vector2 MainPointRandom;

	[SerializeField]
	private Vector2 WidthPointRandom;

	[SerializeField]
	private float Width;

	private Vector2[] _mainPoints;

	private Vector2[] _outerPoints;

	private Vector2[] _innerPoints;

	private MeshFilter _meshFilter;

	private Mesh _mesh;

	/// <summary>
	/// Remembers the last UV so that neighbouring quads differ.
	/// </summary>
	private Vector2 _previousUv;

	private FieldManager _field;

	private void Awake()
	{
		_meshFilter = GetComponent<MeshFilter>();
		_field = GetComponent<FieldManager>();
		if (_field == null)
			_field = Game.Field;
		_mesh = new Mesh();
		GenerateField();
	}

	private void GenerateField()
	{
		if (LinesCount < 3)
		{
			LinesCount = 3;
		}
		GeneratePoints();
		GenerateMesh();
	}

	private void GenerateMesh()
	{
		// Four unshared vertices and two triangles per quad, e.g. 3 lines give 12 vertices and 18
		// indices.
		Vector3[] vertices = new Vector3[LinesCount * 4];
		Vector2[] uvs = new Vector2[LinesCount * 4];
		int[] triangles = new int[LinesCount * 6];
		for (int i = 0; i < LinesCount; i++)
		{
			// The last quad wraps back to point 0.
			int i2 = (i < LinesCount - 1) ? (i + 1) : 0;
			SetVertices(i, i2, vertices);
			SetUVs(i, uvs, GetRandomUv());
			SetTriangles(i, triangles);
		}
		_mesh.vertices = vertices;
		_mesh.uv = uvs;
		_mesh.triangles = triangles;
		_mesh.RecalculateBounds();
		_mesh.RecalculateNormals();
		_meshFilter.mesh = _mesh;
	}

	private Vector2 GetRandomUv()
	{
		Vector2 uv;
		do
		{
			// Each component is 0 or 1, because the int overload excludes the max, giving four
			// choices.
			uv = new Vector2(Random.Range(0, 2), Random.Range(0, 2));
		}
		while (uv == _previousUv);
		_previousUv = uv;
		return uv;
	}

	private void SetTriangles(int i1, int[] triangles)
	{
		int firstIndex = i1 * 6;
		int firstVertex = i1 * 4;
		// Triangles 0-1-2 and 0-2-3 cover the quad inner i, outer i, outer i2, inner i2.
		triangles[firstIndex] = firstVertex;
		triangles[firstIndex + 1] = firstVertex + 1;
		triangles[firstIndex + 2] = firstVertex + 2;
		triangles[firstIndex + 3] = firstVertex;
		triangles[firstIndex + 4] = firstVertex + 2;
		triangles[firstIndex + 5] = firstVertex + 3;
	}

	private void SetUVs(int i1, Vector2[] uvs, Vector2 uv)
	{
		int firstVertex = i1 * 4;
		// All four corners share one UV, so the whole quad samples a single point.
		uvs[firstVertex] = uv;
		uvs[firstVertex + 1] = uv;
		uvs[firstVertex + 2] = uv;
		uvs[firstVertex + 3] = uv;
	}

	private void SetVertices(int i1, int i2, Vector3[] vertices)
	{
		int firstVertex = i1 * 4;
		vertices[firstVertex] = _innerPoints[i1];
		vertices[firstVertex + 1] = _outerPoints[i1];
		vertices[firstVertex + 2] = _outerPoints[i2];
		vertices[firstVertex + 3] = _innerPoints[i2];
	}

	private void GeneratePoints()
	{
		float step = 360f / LinesCount;
		_mainPoints = new Vector2[LinesCount];
		_innerPoints = new Vector2[LinesCount];
		_outerPoints = new Vector2[LinesCount];
		for (int i = 0; i < LinesCount; i++)
		{
			// E.g. with 4 lines the step is 90, so point 1 sits at 90 ± up to 90 ×
			// MainPointRandom.x.
			float angle = step * i + Random.Range(-step, step) * MainPointRandom.x;
			float length = _field.SurfaceRadius + Random.Range(-MainPointRandom.y, MainPointRandom.y);
			Vector2 mainPoint = H.PolarToCartesian(angle, length);
			// Inner and outer points each get their own jitter, so the quads are irregular.
			Vector2 innerPoint = H.PolarToCartesian(angle + Random.Range(-WidthPointRandom.x, WidthPointRandom.x), length - Width / 2f + Random.Range(-WidthPointRandom.y, WidthPointRandom.y));
			Vector2 outerPoint = H.PolarToCartesian(angle + Random.Range(-WidthPointRandom.x, WidthPointRandom.x), length + Width / 2f + Random.Range(-WidthPointRandom.y, WidthPointRandom.y));
			_mainPoints[i] = mainPoint;
			_innerPoints[i] = innerPoint;
			_outerPoints[i] = outerPoint;
		}
	}

	private void OnDrawGizmosSelected()
	{
		// The point arrays exist only after Awake, so gizmos are drawn only in play mode.
		if (Application.isPlaying)
		{
			DrawLinesGizmos(Color.white, _innerPoints);
			DrawLinesGizmos(Color.white, _outerPoints);
			DrawConnectGizmos(Color.white, _innerPoints, _outerPoints);
		}
	}

	private void DrawConnectGizmos(Color color, Vector2[] pointsA, Vector2[] pointsB)
	{
		Gizmos.color = color;
		for (int i = 0; i < pointsA.Length; i++)
		{
			Gizmos.DrawLine(pointsA[i], pointsB[i]);
		}
	}

	private void DrawLinesGizmos(Color color, Vector2[] points)
	{
		Gizmos.color = color;
		for (int i = 0; i < points.Length - 1; i++)
		{
			Gizmos.DrawLine(points[i], points[i + 1]);
		}
		// Closes the ring by joining the last point back to the first.
		Gizmos.DrawLine(points[0], points[_mainPoints.Length - 1]);
	}
}
