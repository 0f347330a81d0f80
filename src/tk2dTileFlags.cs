using UnityEngine;

/// <summary>
/// Flags use bits 24 to 26, so they combine with OR and leave the low 24 bits clear.
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
	None = 0,   // none
	
	FlipX = 1 << 24, // flip X axis, for doodads
	FlipY = 1 << 25, // flip Y axis, for doodads
	Rot90 = 1 << 26, // rotate 90 degrees clockwise
}
