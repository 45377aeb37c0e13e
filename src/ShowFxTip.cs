/*
 * Chooses how a shown unit is scaled: not at all, uniformly, or along X or Z only.
 */
using UnityEngine;

public enum ShowFxTip
{
	None				= 0,
	Scale				= 1,
	ScaleOnlyX			= 2,
	ScaleOnlyZ			= 3
}
