/*
 * Input gestures: none, a tap, or one of four directions.
 */
using UnityEngine;

public enum Motion {
	None,
	Tap,
	Right,
	Left,
	Up,
	Down,
}
