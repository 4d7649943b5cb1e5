/*
 * Battle scene phases in order: loading, countdown steps, play, pause, result steps and finish.
 */
using UnityEngine;

public enum Mode
{
	Loading,
	Ready1,
	Ready2,
	Ready3,
	Ready4,
	ReadyGo,
	Play,
	Pause,
	Result1,
	Result2,
	Result3,
	Result4,
	Finish,
};
