/*
 * Bit flags for the axes a control moves on; Both sets both bits.
 */
using UnityEngine;

namespace CnControls
{
	[System.Flags]
	public enum ControlMovementDirection
	{
		Horizontal  = 1,
		Vertical    = 2,
		Both        = Horizontal | Vertical,
	}
}
