using UnityEngine;

/// <summary>
/// Decoration type.
/// </summary>
public enum DecorationType
{
	/// <summary>
	/// Members take values 0 to 9 by order, and Rainy is the default.
	/// </summary>
	Rainy,
	Sakura,
	Desert,
	RedTint,
	Lava,
	Dungeon,
	Night,
	Snowy,
	Water,
	Yellow
}
