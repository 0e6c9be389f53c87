/*
 * On scene load this fetches the maze ambient loop, turns on multi-touch and publishes itself as
 * the instance; destroying the object stops and releases the loop.
 */
using FMOD.Studio;
using UnityEngine;

public class MazeMinigame : IScene
{

	public static MazeMinigame instance;
	public EvsaTecEvent loop;
	FMOD.Studio.PLAYBACK_STATE state;

	public override void SceneLoaded()
	{
		loop = EvsaTecHelper.GetEvent("event:/Ambient/ambMaze", false);
		Input.multiTouchEnabled = true;
		instance = this;
	}

	void OnDestroy() {
		loop.StopAndReleaseEvent(STOP_MODE.IMMEDIATE);
	}
}
