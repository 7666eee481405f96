/*
 * Extension helpers. TweenPolarPosition tweens a transform in the field's polar coordinates,
 * converting each value back to a world position and keeping the current z.
 */
using System.Collections.Generic;
using DorvoRa;
using UnityEngine;

public static class E
{
	public static Tweener<Vector2> TweenPolarPosition(this Transform target, TweenSettings<Vector2> settings)
	{
		settings.LerpFunction = LerpFunctions.Vector2Unclamped;
		switch (settings.AffectAxis)
		{
		// X only: the tween sets polar x and keeps the current polar y, which is read again at
		// each step.
		case AffectAxis.X:
			settings.OnExecute = delegate(Vector2 value)
			{
				target.position = Game.Field.ToCartesian(value.x, Game.Field.ToPolar(target.position).y) + Vector3.forward * target.position.z;
			};
			break;
		case AffectAxis.Y:
			settings.OnExecute = delegate(Vector2 value)
			{
				target.position = Game.Field.ToCartesian(Game.Field.ToPolar(target.position).x, value.y) + Vector3.forward * target.position.z;
			};
			break;
		// Any other axis setting drives both polar components.
		default:
			settings.OnExecute = delegate(Vector2 value)
			{
				target.position = Game.Field.ToCartesian(value) + Vector3.forward * target.position.z;
			};
			break;
		}
		return target.Tween(settings);
	}

	#region Helpers
	/// <summary>
	/// A random element of a list or an array; an empty one throws.
	/// </summary>
	public static T GetRandomElement<T>(this IList<T> list)
	{
		// Random.Range with ints excludes the max, so the index runs from 0 to Count-1.
		return list[Random.Range(0, list.Count)];
	}

	public static Color WithAlpha(this Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}

	public static void SetZLocalPosition(this Transform transform, float z)
	{
		// Works on a copy because localPosition returns a struct value.
		Vector3 position = transform.localPosition;
		position.z = z;
		transform.localPosition = position;
	}
	#endregion
}
