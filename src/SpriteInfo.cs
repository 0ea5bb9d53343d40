using UnityEngine;

/// <summary>
/// UVs of the four frames of a sprite sheet laid out as one row of four, frame 01 on the left.
/// Each set is for a quad whose vertices are in the order of the built-in quad: bottom-left,
/// top-right, bottom-right, top-left, whose full UVs are (0,0), (1,1), (1,0), (0,1).
/// </summary>
public static class SpriteInfo
{
	[System.NonSerialized] public static Vector2[] SPRITE_X4_FRAME_01 = {new Vector2(0.00f, 0), new Vector2(0.25f, 1), new Vector2(0.25f, 0), new Vector2(0.00f, 1)};
	[System.NonSerialized] public static Vector2[] SPRITE_X4_FRAME_02 = {new Vector2(0.25f, 0), new Vector2(0.50f, 1), new Vector2(0.50f, 0), new Vector2(0.25f, 1)};
	[System.NonSerialized] public static Vector2[] SPRITE_X4_FRAME_03 = {new Vector2(0.50f, 0), new Vector2(0.75f, 1), new Vector2(0.75f, 0), new Vector2(0.50f, 1)};
	[System.NonSerialized] public static Vector2[] SPRITE_X4_FRAME_04 = {new Vector2(0.75f, 0), new Vector2(1.00f, 1), new Vector2(1.00f, 0), new Vector2(0.75f, 1)};
}
