/*
 * Result grades S, A and B, then Miss; S has the lowest value.
 */
using UnityEngine;

public enum Rank {
	S,
	A,
	B,
	Miss,
}
