/*
 * Selects whether a resize targets the top or the bottom.
 */
using System;

[Serializable]
public enum TopOrBottomResizeType
{
	TOP, BOTTOM
}
