/*
 * Toolbar placement and transition edges for the web view; None is zero, the default edge.
 */
using UnityEngine;

public enum UniWebViewToolbarPosition
{
	Top,
	Bottom
}

public enum UniWebViewTransitionEdge
{
	None,
	Top,
	Left,
	Bottom,
	Right
}
