/*
 * Extra actions a difficulty can add, with None declared last.
 */
using UnityEngine;

public enum PlayerDifficultyAction
{
	Question,
	Rotation,
	None,
}
