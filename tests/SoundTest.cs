/*
 * Checks the sound helpers against the FMOD instances recorded by FMOD_StudioSystem, reading the
 * newest instance through Last. One-shots carry their parameter and position and are released
 * afterwards. The music manager reuses one instance and changes its parameter for each scene.
 * Unknown events either create nothing or throw. A saved music-off setting mutes the music, cached
 * events stop when cleaned, and a sounds group stops its previous sound when it starts another.
 */
using System;
using System.Linq;
using FMOD.Studio;
using UnityEngine;
using Xunit;

public class SoundTest
{
	/// <summary>
	/// Every check relies on the newest created instance being the one that the preceding call
	/// made.
	/// </summary>
	static EventInstance Last() { return FMOD_StudioSystem.instance.created.Last(); }

	[Fact]
	public void OneShotsMusicAndMissingEvents()
	{
		World.Reset();
		EvsaTecHelper.PlayOneShot("event:/SFX/gasStation/gasSelectPump", "PumpNumber", 2, new Vector3(1, 2, 3));
		EventInstance shot = Last();
		Assert.Equal(2f, shot.parameters[0].value);
		Assert.Equal(new Vector3(1, 2, 3), shot.attributes.position);
		Assert.True(shot.released);

		EvsaTecMusicManager.InitiateMusicManager(SpaceMusicSupplier.SupplyMusicClipForScene, "event:/Music/MusicPlayerFastFades");
		EvsaTecMusicManager.StartMusicFor(SceneType.BlackHole.ToString());
		EventInstance music = Last();
		// BlackHole sets the music parameter to 3 and Hub then sets the same instance to 2, which
		// keeps playing at volume 1.
		Assert.Equal(3f, music.parameters[0].value);
		EvsaTecMusicManager.StartMusicFor(SceneType.Hub.ToString());
		Assert.Same(music, Last());
		Assert.Equal(2f, music.parameters[0].value);
		Assert.Equal(PLAYBACK_STATE.PLAYING, music.state);
		Assert.Equal(1f, music.volume);

		int created = FMOD_StudioSystem.instance.created.Count;
		// An unknown path makes PlayOneShot create no instance, while the EvsaTecEvent constructor
		// throws ArgumentException for it.
		EvsaTecHelper.PlayOneShot("event:/SFX/none");
		Assert.Equal(created, FMOD_StudioSystem.instance.created.Count);
		Assert.Throws<ArgumentException>(() => new EvsaTecEvent("event:/SFX/none"));
	}

	[Fact]
	public void SavedMusicOffSilencesAndCachedEventsStopAtCleaning()
	{
		World.Reset();
		PlayerPrefs.SetInt("musicEnabled", 0);
		EvsaTecMusicManager.InitiateMusicManager(SpaceMusicSupplier.SupplyMusicClipForScene, "event:/Music/MusicPlayerFastFades");
		// Setting the musicEnabled pref to 0 before initialisation starts the music instance at
		// volume 0.
		Assert.Equal(0f, Last().volume);

		EvsaTecHelper.generalSoundVolume = 0.5f;
		EvsaTecEvent cached = EvsaTecHelper.GetEvent("event:/SFX/hub/Worm/hubWormExtend", true);
		cached.SetValue("Distance", 40);
		cached.Start();
		// The cached event's volume follows generalSoundVolume, which is 0.5 here.
		Assert.Equal(0.5f, Last().volume);
		Assert.True(cached.IsPlaying());
		EvsaTecEvent.CleanCachedEvents();
		Assert.False(cached.IsPlaying());

		EvsaTecSoundsGroup group = new EvsaTecSoundsGroup();
		group.PlaySoundEvent("event:/UI/uiExitHub");
		EventInstance first = Last();
		Assert.Equal(PLAYBACK_STATE.PLAYING, first.state);
		group.PlaySoundEvent("event:/UI/uiExitPlanet");
		Assert.Equal(PLAYBACK_STATE.STOPPED, first.state);
		Assert.Equal(PLAYBACK_STATE.PLAYING, Last().state);
	}
}
