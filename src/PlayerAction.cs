/*
 * Player inputs: none, a tap, four directions, and a question action.
 */
using UnityEngine;

public enum PlayerAction
{
	None,
	Tap,
	Right,
	Left,
	Up,
	Down,
	Question,
}
