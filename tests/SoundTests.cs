// Sound: the music playlist filtered by category tokens in the file names,
// SFX and jingles through AssetManager, and the profile's volumes, with the shipped placeholder
// sounds (two silent MP3 frames, 52 ms, each); a file that is not there is a silent clip of length 0.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundTests : GameSceneTest
{
	/// <summary>
	/// Kept so that Dispose can restore the music folder the tests change.
	/// </summary>
	readonly string gameMusicDir = Preferences.gameMusicDir;

	public override void Dispose()
	{
		Preferences.gameMusicDir = gameMusicDir;
		base.Dispose();
	}

	static AudioSource[] sources
	{
		get { return SoundManager.Instance.gameObject.GetComponents<AudioSource>(); } // music, SFX, jingle
	}

	/// <summary>The names of the songs the music source plays over the given frames.</summary>
	static HashSet<string> songsPlayed(int frames)
	{
		HashSet<string> names = new HashSet<string>();
		// Samples once per frame and collects every clip that is playing, so songs played one
		// after another are all recorded.
		for (int i = 0; i < frames; i++)
		{
			Engine.Step();
			AudioSource music = sources[0];
			if (music.isPlaying)
				names.Add(music.clip.name);
		}
		return names;
	}

	[Fact]
	public void gameMusicPlaysCommonAndHumanNationsThemesAtProfileVolume()
	{
		gc.userProfile.musicVolume = 40;
		// Only the common theme and the human players' themes are expected, not the computer
		// player's.
		launch(PlayerType.Human, PlayerType.Human, PlayerType.Computer, PlayerType.None, PlayerType.None, PlayerType.None); // England, Germany

		Assert.Equal(new HashSet<string> { "{Common}Theme.mp3", "{En}Theme.mp3", "{De}Theme.mp3" }, songsPlayed(120));
		Assert.Equal(0.4f, sources[0].volume, 3);
	}

	[Fact]
	public void mainMenuMusicKeepsOnlyMainMenuFilesAndNothingPlaysWithoutMusicFolder()
	{
		// With no music folder, nothing plays.
		Preferences.gameMusicDir = "NoMusic";
		SoundManager.Instance.loadAndPlayMainMenuMusics();
		Assert.Empty(songsPlayed(30));

		Preferences.gameMusicDir = gameMusicDir;
		gc.showMainMenu(); // the main menu plays its music when it starts
		Assert.Equal(new HashSet<string> { "{MainMenu}Theme_Colonial.mp3" }, songsPlayed(60));
	}

	[Fact]
	public void buttonClickAndEndTurnJinglePlayTheShippedSoundsAndAMissingFileIsSilent()
	{
		GameObject button = new GameObject("Button");
		PlaySFX sfx = button.AddComponent<PlaySFX>();
		sfx.useDefaultSound = PlaySFX.DefaultSound.playDefaultCloseClicSound;
		button.SendMessage("OnClick");
		// The cast to object checks the reference itself rather than going through Unity's
		// overloaded null test.
		runUntil(() => (object)sources[1].clip != null, 10);
		Assert.Equal("GUI_DefaultCloseClic.mp3", sources[1].clip.name);
		Assert.True(sources[1].clip.length > 0f);

		sfx.useDefaultSound = PlaySFX.DefaultSound.none;
		sfx.filename = "GUI_Missing";
		button.SendMessage("OnClick");
		// A missing file still gives a clip named after it, with length 0.
		runUntil(() => sources[1].clip.name == "GUI_Missing.mp3", 10);
		Assert.Equal(0f, sources[1].clip.length);

		launch(PlayerType.Human, PlayerType.Human, PlayerType.None, PlayerType.None, PlayerType.None, PlayerType.None);
		closeInfoBox();
		scene.onNextPlayerButton();
		runUntil(() => (object)sources[2].clip != null && sources[2].clip.name == "CMD_NextTurn.mp3", 10);
		Assert.True(sources[2].clip.length > 0f);
	}

	[Fact]
	public void soundVolumeZeroFromTheProfilePlaysNoSFXNorJingle()
	{
		GameController.Instance.userProfile.soundVolume = 0;
		SoundManager.Instance.playSFX(Preferences.GUI_DefaultClic);
		SoundManager.Instance.playJingle(Preferences.EVT_TurnStart);
		Engine.Run(10);
		// At volume 0 no clip is set on either source.
		Assert.Null((object)sources[1].clip);
		Assert.Null((object)sources[2].clip);
	}

	[Fact]
	public void aCachedEffectPlayedAgainKeepsItsClipUntilTheSecondPlayEnds()
	{
		SoundManager.Instance.playSFX(Preferences.GUI_DefaultClic);
		runUntil(() => (object)sources[1].clip != null, 10);
		AudioClip clip = sources[1].clip;
		Engine.Step();
		SoundManager.Instance.playSFX(Preferences.GUI_DefaultClic);
		Assert.Same(clip, sources[1].clip);
		// Playing again keeps the same clip; it must not be released before the second play's
		// length has passed.
		float secondEnd = Time.time + clip.length;
		runUntil(() => clip == null, 10);
		Assert.True(Time.time >= secondEnd);
	}

	[Fact]
	public void aRandomEmbeddedEffectPlaysWithoutParent()
	{
		// No assertion follows: the test passes if ten frames run without an exception.
		SoundManager.Instance.addAndPlayRandomEmbeddedSFX(Preferences.COM_ArmyWeaponShot, Preferences.COM_ArmyWeaponShotSoundVariants);
		Engine.Run(10);
	}
}
