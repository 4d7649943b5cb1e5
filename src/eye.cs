/*
 * Two enums with the same members: open, two blink frames, left and right winks, and mouth.
 */
using UnityEngine;

public enum eye
{
	open,
	blink1,
	blink2,
	l_wink,
	r_wink,
	mouth
};

public enum EyeAction
{
	open,
	blink1,
	blink2,
	l_wink,
	r_wink,
	mouth
};
