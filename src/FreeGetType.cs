/*
 * Enumeration with a single value, FreeCoins, whose underlying integer is zero.
 */
using UnityEngine;

public enum FreeGetType
{
	FreeCoins,
}
