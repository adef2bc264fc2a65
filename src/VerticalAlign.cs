/*
 * Vertical alignment as single-bit values: CENTER 16, TOP 32, BOTTOM 64.
 */
using UnityEngine;

internal enum VerticalAlign
{
	CENTER = 1 << 4,
	TOP = 1 << 5,
	BOTTOM = 1 << 6,
}
