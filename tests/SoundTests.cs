// Sound (issue 8, J36): the music playlist filtered by category tokens in the file names, SFX and
// jingles through AssetManager, and the profile's volumes. The shipped data has no sound file: the
// music tests point Preferences.gameMusicDir (a rooted path wins in SystemUtil.combinePath) at a
// temporary folder of placeholder files; a missing SFX file is a silent clip from the stand-in.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
	readonly string gameMusicDir = Preferences.gameMusicDir;

	public override void Dispose()
	{
		Preferences.gameMusicDir = gameMusicDir;
		base.Dispose();
	}

	/// <summary>A temporary music folder with placeholder files of 0.1 s (1600 bytes at 128 kbit/s).</summary>
	void makeMusicFolder(params string[] names)
	{
		string dir = Path.Combine(tempDir, "Music");
		Directory.CreateDirectory(dir);
		foreach (string name in names)
		{
			File.WriteAllBytes(Path.Combine(dir, name), new byte[1600]);
		}
		Preferences.gameMusicDir = dir;
	}

	static AudioSource[] sources
	{
		get { return SoundManager.Instance.gameObject.GetComponents<AudioSource>(); } // music, SFX, jingle
	}

	/// <summary>The names of the songs the music source plays over the given frames.</summary>
	static HashSet<string> songsPlayed(int frames)
	{
		HashSet<string> names = new HashSet<string>();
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
		makeMusicFolder("{MainMenu}Menu.mp3", "{Common}March.mp3", "{En}Anthem.mp3", "{Fr}Anthem.mp3", "{De}Anthem.mp3", "{Common}Notes.txt");
		GameController gc = GameController.Instance;
		gc.scenario.scenarioBaseDirPath = SystemUtil.combinePath(Preferences.pathToGameMapsDir, "Europe1936");
		Assert.True(gc.scenario.load(true));
		for (int i = 0; i < gc.players.count; ++i)
		{
			Player player = gc.players.playerAtIndex(i);
			player.playerType = (player.nationId.toNation().alias == "En" || player.nationId.toNation().alias == "Fr") ? PlayerType.Human : PlayerType.Computer;
		}
		gc.userProfile.musicVolume = 40;

		SoundManager.Instance.loadAndPlayGameMusics();

		Assert.Equal(new HashSet<string> { "{Common}March.mp3", "{En}Anthem.mp3", "{Fr}Anthem.mp3" }, songsPlayed(120));
		Assert.Equal(0.4f, sources[0].volume, 3);
		SoundManager.Instance.stopMusic();
		Assert.Empty(songsPlayed(30));
	}

	[Fact]
	public void mainMenuMusicKeepsOnlyMainMenuFilesAndNothingPlaysWithoutMusicFolder()
	{
		SoundManager.Instance.loadAndPlayMainMenuMusics(); // the shipped data has no music folder
		Assert.Empty(songsPlayed(30));

		makeMusicFolder("{MainMenu}Menu.mp3", "{MainMenu}Credits.mp3", "{Common}March.mp3", "{En}Anthem.mp3");
		GameController.Instance.showMainMenu(); // the main menu plays its music when it starts
		Assert.Equal(new HashSet<string> { "{MainMenu}Menu.mp3", "{MainMenu}Credits.mp3" }, songsPlayed(120));
	}

	[Fact]
	public void buttonClickAndJinglePlayTheirSoundsSilentWhenTheFileIsMissing()
	{
		GameObject button = new GameObject("Button");
		button.AddComponent<PlaySFX>().useDefaultSound = PlaySFX.DefaultSound.playDefaultCloseClicSound;
		button.SendMessage("OnClick");
		runUntil(() => (object)sources[1].clip != null, 10);
		Assert.Equal("GUI_DefaultCloseClic.mp3", sources[1].clip.name);

		SoundManager.Instance.playJingle(Preferences.EVT_TurnStart);
		runUntil(() => (object)sources[2].clip != null, 10);
		Assert.Equal("EVT_TurnStart.mp3", sources[2].clip.name);
	}

	[Fact]
	public void soundVolumeZeroFromTheProfilePlaysNoSFXNorJingle()
	{
		GameController.Instance.userProfile.soundVolume = 0;
		SoundManager.Instance.playSFX(Preferences.GUI_DefaultClic);
		SoundManager.Instance.playJingle(Preferences.EVT_TurnStart);
		Engine.Run(10);
		Assert.Null((object)sources[1].clip);
		Assert.Null((object)sources[2].clip);
	}
}
