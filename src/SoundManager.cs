/*
 * Plays background music, short sound effects and jingles through three audio sources added to its
 * own object on Awake. Music runs as a playlist: loadMusicFileNames builds a shuffled,
 * category-filtered list of file paths. playMusic restarts a coroutine that loads the current
 * entry into clips, plays it and schedules playNextSongInPlaylist after the clip's length, which
 * advances the position and calls playMusic again. Effects and jingles are fetched through
 * AssetManager by loadSound, handed to a callback that plays them, then destroyed once every
 * counted play of that clip has run its length.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


public class SoundManager : MonoSingleton<SoundManager> 
{
	#region members 

	//--------------------------------------
    // PROTECTED MEMBERS
    //--------------------------------------
	protected List<AudioClip> clips = new List<AudioClip>();
 	/// <summary>
 	/// Paths of the playlist in play order. The clips list just above holds the loaded music, and
 	/// loadMusic_Coroutine clears it before each add, so it keeps one clip.
 	/// </summary>
 	protected List<string> clipsFileNames = new List<string>();
    protected AudioSource pSourceMusic = null;
    protected AudioSource pSourceSFX = null;
    protected AudioSource pSourceJingle = null;
    /// <summary>
    /// Number of loadSound calls still waiting out each clip's length. The clip is destroyed only
    /// when its count returns to zero, so overlapping plays of one clip do not destroy it under
    /// each other.
    /// </summary>
    protected Dictionary<AudioClip, int> pClipPlays = new Dictionary<AudioClip, int>();
    protected string[] validExtensions = null;
    /// <summary>
    /// Not reset by loadMusicFileNames, so a new playlist starts at the old position taken modulo
    /// its new length.
    /// </summary>
    protected int pCurrentPlaylistPos = 0;
    private bool useAssetManager = true;
    public bool useStreamedSounds = false;
	/// <summary>
	/// Never changed in this class, so every playlist load is shuffled.
	/// </summary>
	private static bool shufflePlaylist = true;
	#endregion
	
				
	/// <summary>
	/// Each source is created only if its field is still empty. Only ".mp3" is accepted, both by
	/// isValidFileType and by the folder listings.
	/// </summary>
	private void Awake()
	{
		
		if (this.pSourceMusic == null)
            this.pSourceMusic = base.gameObject.AddComponent<AudioSource>();
			
		if (this.pSourceSFX == null)
            this.pSourceSFX = base.gameObject.AddComponent<AudioSource>();
			
		if (this.pSourceJingle == null)
            this.pSourceJingle = base.gameObject.AddComponent<AudioSource>();
			
		validExtensions = new string[] { ".mp3" };
		
	}
	
	
	/// <summary>
	/// True when an entry of validExtensions contains the file's extension, for example ".mp3" for
	/// "a.mp3".
	/// </summary>
	protected bool isValidFileType(string fileName)
    {        
        foreach (string e in validExtensions)
        {
            if (e.Contains(Path.GetExtension(fileName)))
            {                
                return true;
            }
        }
        return false;
    }
	
	
	/// <summary>
	/// Polls every 0.1 seconds until the clip is neither loading nor unloaded; callers read
	/// loadState afterwards themselves.
	/// </summary>
	private System.Collections.IEnumerator waitAudioClip(AudioClip audioClip)
	{
		int boucle = 0;
		
		string audioDataLoadState = audioClip.loadState.ToString();
		
		while (audioDataLoadState == AudioDataLoadState.Loading.ToString() || audioDataLoadState == AudioDataLoadState.Unloaded.ToString())
		{
			boucle++;
			
			yield return new WaitForSeconds(0.1f);
			
			audioDataLoadState = audioClip.loadState.ToString();
			
		}
		
		if (audioDataLoadState != AudioDataLoadState.Loaded.ToString())
		{
			audioClip = null;
		}
	}
	
	#region Music Methods

    public void changeMusicVolume(float volume) 
    {
       if (this.pSourceMusic != null)
            this.pSourceMusic.volume = volume;
    }

    /// <summary>
    /// Stopping by name first keeps a single load-and-play coroutine running; this works because
    /// the coroutine is also started by name.
    /// </summary>
    public void playMusic() 
    {
        StopCoroutine("loadAndPlayMusic_Coroutine");
		StartCoroutine("loadAndPlayMusic_Coroutine");
    }

    /// <summary>
    /// Rewinds the playlist to its first entry and cancels the scheduled switch to the next song.
    /// </summary>
    public void stopMusic() 
    {
        if (this.pSourceMusic != null)
        {
            this.pSourceMusic.Stop();
            this.pCurrentPlaylistPos = 0;
                
            if (IsInvoking("playNextSongInPlaylist") == true) 
            {
                CancelInvoke("playNextSongInPlaylist");
            }
        }
    }
	
	private System.Collections.IEnumerator loadAndPlayMusic_Coroutine()
	{
		if (this.clipsFileNames == null || this.clipsFileNames.Count == 0) yield break;
		
		
		// Wraps the position so the playlist loops; for example, position 3 with 3 paths plays
		// entry 0 again.
		this.pCurrentPlaylistPos = this.pCurrentPlaylistPos % this.clipsFileNames.Count;
		
		
		if (this.pSourceMusic == null)
        {
            Debugger.LogError("SoundManager >> loadAndPlayMusic : this.pSourceMusic == null");
		}
            

        yield return StartCoroutine(this.loadMusic_Coroutine(this.clipsFileNames[this.pCurrentPlaylistPos]));


        // A failed or empty load ends here without scheduling a next song, so the playlist stops
        // advancing.
        if (this.pSourceMusic == null || this.clips == null || this.clips.Count == 0 || this.clips[0] == null || this.clips[0].length <= 0.0f)
                yield break;

            Debugger.Log(string.Format(">> SoundManager >> loadAndPlayMusic_Coroutine : loaded \"{0}\" (length={1})", clips[0].name, clips[0].length));

        // play it :
        this.pSourceMusic.clip = clips[0];
        // Looping is off because the Invoke below starts the next song after exactly the clip's
        // length.
        this.pSourceMusic.loop = false;
        this.pSourceMusic.playOnAwake = true;
		this.pSourceMusic.Play();

            // A pending switch is cancelled first so that a restart does not also fire the old
            // timer.
            if (IsInvoking("playNextSongInPlaylist") == true)
            {
                CancelInvoke("playNextSongInPlaylist");
            }

            Invoke("playNextSongInPlaylist", clips[0].length);
	}

    /// <summary>
    /// Called by Invoke when a song ends.
    /// </summary>
    public void playNextSongInPlaylist() 
    {
        this.pCurrentPlaylistPos += 1;
        this.playMusic();
    }

	/// <summary>
	/// Lists the music folder, from the file system on Android and from streaming assets elsewhere,
	/// and replaces the playlist. If the folder is missing it returns before clearing, so the old
	/// playlist stays.
	/// </summary>
	public void loadMusicFileNames(string[] categoryFilters = null, bool needAllFilters = false)
	{
		string folderToLoad = SystemUtil.combinePath(Preferences.pathToGameSoundData, Preferences.gameMusicDir);

		if ((SystemUtil.isOnAndroidDevice() && !SystemUtil.dirExists(folderToLoad)) || (!SystemUtil.isOnAndroidDevice() && !SystemUtil.streamingAssetDirExists(folderToLoad)))
        {
            Debugger.LogWarning(">> loadMusicFileNames >> Music Folder not Found : folderToLoad = " + folderToLoad);

            if (Preferences.showSoundNotFoundAlert)
                MonoSingleton<AlertManager>.Instance.alertSoundFileNotFound();

            return;
        }
		
		this.clipsFileNames.Clear();
		
        List<FileInfo> sourceFiles = null;

        //mobile version :
		if (SystemUtil.isOnAndroidDevice())
		{
           sourceFiles = new List<FileInfo>(SystemUtil.getAllFilesNameFromPath(folderToLoad, this.validExtensions));
		}
        else //PC Version :
        {
            sourceFiles = new List<FileInfo>(SystemUtil.getAllFilesNameFromStreamingAssetsPath(folderToLoad, true, true, this.validExtensions));
        }

        if (sourceFiles == null)
            return;
		
        // Filter based on specific types of files
        if (categoryFilters != null && categoryFilters.Length > 0)
        {
            // With needAllFilters a file is kept only if its full path contains every category;
            // otherwise one match is enough. For example, filters {Common} and {X} without
            // needAllFilters keep ".../{X}/song.mp3" but drop ".../other/song.mp3".
            for (int i = 0; i < sourceFiles.Count; i++)
            {
                FileInfo currentFile = sourceFiles[i];
                bool foundFilter = false;

                foreach (string categoryName in categoryFilters)
                {
                    if (currentFile.FullName.Contains(categoryName))
                    {
                        foundFilter = true;

                        if (needAllFilters == true)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (needAllFilters == true)
                        {
                            foundFilter = false;
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }

                if (foundFilter == false)
                {
                    sourceFiles.Remove(currentFile);
                    // Steps back so the element that moved into the removed slot is not skipped.
                    --i;
                }
            }
        }

		if (shufflePlaylist)
        {
			sourceFiles = SystemUtil.shuffleList<FileInfo>(sourceFiles);
		}

        StringBuilder debugAllFiles = new StringBuilder();
        int numSongs = 0;
        string path = string.Empty;

        // Only files with a valid extension are added; numSongs numbers them for the debug
        // listing.
        foreach (var sourceFile in sourceFiles)
        {
            if (this.isValidFileType(sourceFile.Name))
            {
                path = SystemUtil.reformatFilePath(sourceFile.FullName);
                
                this.addMusicFileNameInPlaylist(path);

                debugAllFiles.AppendLine(string.Format("* {0}: {1}", numSongs, path));

                numSongs++;
            }
        }

        if (Preferences.debugMode)
        {
            string strCats = string.Empty;

            if (categoryFilters != null)
            {
                foreach (string cat in categoryFilters)
                {
                    strCats += cat + " + ";
                }
            }

            Debugger.Log(string.Format(">> SoundManager >> loadMusicFileNames in folder={0}, with filters={1} :\n{2}", folderToLoad, strCats, debugAllFiles.ToString()));
        }
	}
	
	
	/// <summary>
	/// Destroys the loaded music clips immediately before emptying the list, so that only the newly
	/// loaded clip stays in memory.
	/// </summary>
	private void clearMusics()
	{		
		foreach (AudioClip musicElement in clips)
		{
			UnityEngine.Object.DestroyImmediate(musicElement);
		}
		
		this.clips.Clear();
	}

	private void addMusicFileNameInPlaylist(string path)
	{        
		this.clipsFileNames.Add(path);
	}
	

	/// <summary>
	/// Resolves the path for the platform, starts a WWW download and takes its clip, streamed if
	/// useStreamedSounds is set. On a load error, or if the clip never reaches the Loaded state, it
	/// gives up without touching clips. On success the previous music clips are destroyed and the
	/// new one, named after the file, becomes the only entry.
	/// </summary>
	private System.Collections.IEnumerator loadMusic_Coroutine(string path)
    {
        string fullPath = string.Empty;

        if (SystemUtil.isOnAndroidDevice())
        {
            fullPath = SystemUtil.filePath(path);
        }
        else
        {
            fullPath = SystemUtil.ressourceFilePath(path);
        }

        WWW audioLoader = new WWW(fullPath);

        if (audioLoader == null) 
		{
            yield break;
		}

        float elapsedTime = 0.0f;


        Debugger.Log("Loading "+ fullPath, Debugger.ColorLogType.lime);

        AudioClip clip = audioLoader.GetAudioClip(false, this.useStreamedSounds);
		
		if (clip == null)
			yield break;
		
        // Error happend during loading, so we exit
        if (string.IsNullOrEmpty(audioLoader.error) == false) 
        {
            Debugger.LogError("loadSoundCoroutine : Sound Not Loaded : " + fullPath+", Error : "+audioLoader.error);
            yield break;
        }

		yield return StartCoroutine(waitAudioClip(clip));
		
		if (clip.loadState != AudioDataLoadState.Loaded)
			yield break;
		
		clip.name = Path.GetFileName(path);

        // Error ?
        if (audioLoader.isDone == false || string.IsNullOrEmpty(audioLoader.error) == false )
        {
            string errorMsg = "Loading failed (" + audioLoader.error + ") for sound " + fullPath;

            Debugger.LogError(errorMsg);

            yield break; // exit
        }

        // Didn't fail, so the sound should be available :
        if (clip == null)
		{
            yield break;
		}
        else
        {
			clip.name = Path.GetFileName(path);
            this.clearMusics();
            this.clips.Add(clip);

            audioLoader.Dispose();
            audioLoader = null;
        }
    }
	
	#endregion

    #region SFX Methods

    /// <summary>
    /// Sets effects and jingles together. Volume 0 disables both sources, and the two ready checks
    /// then refuse every play request.
    /// </summary>
    public void changeSoundVolume(float volume) 
    {
        if (this.pSourceSFX != null)
        {
            this.pSourceSFX.volume = volume;
            this.pSourceSFX.enabled = (this.pSourceSFX.volume > 0) ? true : false;
        }
            

        if (this.pSourceJingle != null)
        {
            this.pSourceJingle.volume = volume;
            this.pSourceJingle.enabled = (this.pSourceJingle.volume > 0) ? true : false;
        }
    }
	
	/// <summary>
	/// Takes the clip from AssetManager's cache, loading it there first if needed, names it after
	/// the file and passes it to the callback. With waitAndDestroy it then waits out the clip's
	/// length. Two overlapping plays raise the count to 2; after the first wait it drops to 1 and
	/// nothing is destroyed; after the second it reaches 0, and the clip is removed and destroyed.
	/// </summary>
	private System.Collections.IEnumerator loadSound(string path, AudioClipCallback callback = null, bool waitAndDestroy = true, GameObject parent = null)
	{
		AudioClip clip = MonoSingleton<AssetManager>.Instance.getSound(path);
		
		if (clip == null)
		{
			yield return StartCoroutine(MonoSingleton<AssetManager>.Instance.loadSoundCoroutine(path));
			
			clip = MonoSingleton<AssetManager>.Instance.getSound(path);
		}
		
		if (clip != null)
		{
			clip.name = Path.GetFileName(path);
			
			if (callback != null) 
			{
				if (parent != null) 
				{
					callback(clip, parent);
				}
				else 
				{
					callback(clip, null);
				}
			}
			
			if (waitAndDestroy == true)
			{
				pClipPlays[clip] = (pClipPlays.ContainsKey(clip) ? pClipPlays[clip] : 0) + 1;
	            yield return new WaitForSeconds(clip.length);

	            if (clip != null && --pClipPlays[clip] == 0)
	            {
					pClipPlays.Remove(clip);
                    UnityEngine.Object.DestroyImmediate(clip);
	            }
			} 
		}
		
		yield break;
	}

	/// <summary>
	/// False when the effects source is missing, disabled, on an inactive object, or at volume zero
	/// or below.
	/// </summary>
	public bool isSFXSourceReadyToPlay()
    {
        return (!pSourceSFX || !pSourceSFX.enabled || !pSourceSFX.gameObject || !pSourceSFX.gameObject.activeInHierarchy || pSourceSFX.volume <= 0) ? false : true;
    }
	public void playSFX(string filename)
    {		
		if (!isSFXSourceReadyToPlay())
		{
            return;
		}

        if (pSourceSFX != null && this.pSourceSFX.volume == 0 || !isValidFileType(filename))
        {
            return;
        }

        // File existence is only checked on development builds; elsewhere a missing file goes
        // straight to loadSound.
        string fileToLoad = Preferences.pathToGameSoundDataFile(filename);

        if (SystemUtil.isOnDevelopmentBuild())
        {
            if ((SystemUtil.isOnAndroidDevice() && !SystemUtil.fileExists(fileToLoad)) || (!SystemUtil.isOnAndroidDevice() && !SystemUtil.streamingAssetFileExists(fileToLoad)))
            {
                Debugger.LogError(">> playSFX >> SoundFileNotFound : fileToLoad = " + fileToLoad);

                if (Preferences.showSoundNotFoundAlert)
                    MonoSingleton<AlertManager>.Instance.alertSoundFileNotFound();

                return;
            }
        }

		StartCoroutine(this.loadSound(fileToLoad, this.playOneShotSFX));
	}

	/// <summary>
	/// Picks one of several numbered files. Random.Range with int arguments excludes its upper
	/// bound, so variant runs from 0 to variants-1. Variant 0 keeps the name, and variant k inserts
	/// k+1 before the extension. With variants 3, a name "base"+ext becomes "base"+ext, "base2"+ext
	/// or "base3"+ext.
	/// </summary>
	public void playRandomSFX(string filename, int variants)
    {
		if (!isSFXSourceReadyToPlay() || (this.pSourceSFX != null && this.pSourceSFX.volume == 0)) 
		{
			return;
		}
		
		int variant = UnityEngine.Random.Range(0,variants);

        filename = filename.Replace(Preferences.defaultSoundFileExtension, ((variant == 0) ? string.Empty : (variant + 1).ToString()) + Preferences.defaultSoundFileExtension);
		
		playSFX(filename);		
	}
	
	public void addAndPlayRandomEmbeddedSFX(string filename, int variants, GameObject parent = null)
    {		
		if (!isSFXSourceReadyToPlay() || (this.pSourceSFX != null && this.pSourceSFX.volume == 0)) 
		{
			return;
		}	
		
		// Skips the request when the parent is inactive, because a source created under it could
		// not play.
		if (parent != null && !parent.activeSelf)
		{
			return;
		}
		
		
        int variant = UnityEngine.Random.Range(0, variants);

        filename = filename.Replace(Preferences.defaultSoundFileExtension, ((variant == 0) ? string.Empty : (variant + 1).ToString()) + Preferences.defaultSoundFileExtension);
		
		addAndPlayEmbeddedSFX(filename, parent);
	}
	
	
	/// <summary>
	/// Same checks as playSFX, but the clip is played on a new audio source object attached to the
	/// parent.
	/// </summary>
	public void addAndPlayEmbeddedSFX(string filename, GameObject parent = null)
    {
		if (!isSFXSourceReadyToPlay())
		{
			return;
		}
		
        if (pSourceSFX != null && this.pSourceSFX.volume == 0 || !isValidFileType(filename))
        {
            return;
        }
		
        string fileToLoad = Preferences.pathToGameSoundDataFile(filename);

        if (SystemUtil.isOnDevelopmentBuild())
        {
            if ((SystemUtil.isOnAndroidDevice() && !SystemUtil.fileExists(fileToLoad)) || (!SystemUtil.isOnAndroidDevice() && !SystemUtil.streamingAssetFileExists(fileToLoad)))
            {
                Debugger.LogError(">> addAndPlayEmbeddedSFX >> SoundFileNotFound : fileToLoad = " + fileToLoad);

                if (Preferences.showSoundNotFoundAlert)
                    MonoSingleton<AlertManager>.Instance.alertSoundFileNotFound();

                return;
            }
        }

		StartCoroutine(this.loadSound(fileToLoad, this.addAndPlayOneShotEmbeddedSFX, true, parent));
	}
    
	/// <summary>
	/// Plays on the shared effects source as a one-shot, so overlapping effects do not cut each
	/// other off.
	/// </summary>
	protected void playOneShotSFX(AudioClip clip, GameObject parent = null)
    {
		if (!isSFXSourceReadyToPlay() || (this.pSourceSFX != null && this.pSourceSFX.volume == 0)) 
		{
			return;
		}

        if (clip == null)
        {
            return;
        }

        this.pSourceSFX.clip = clip;
        this.pSourceSFX.loop = false;
        this.pSourceSFX.playOnAwake = true;
        pSourceSFX.PlayOneShot(this.pSourceSFX.clip);

	}
	

	/// <summary>
	/// Instantiates the audio source prefab from Resources and attaches it at the parent's origin
	/// when a parent is given. It plays the clip at the effects volume only if the new source and
	/// its object are active.
	/// </summary>
	protected void addAndPlayOneShotEmbeddedSFX(AudioClip clip, GameObject parent)
    {		
		if (!isSFXSourceReadyToPlay() || (this.pSourceSFX != null && this.pSourceSFX.volume == 0))
		{
			return;
		}
		
        if (clip == null)
        {
            return;
        }

		UnityEngine.Object prefab = Resources.Load(Preferences.prefabsAudioSourcePath);

        if (prefab == null)
        {
            Debugger.LogError(string.Format("Prefab for LoadSoundAddAndPlay invalid : {0}", Preferences.prefabsAudioSourcePath));
            return;
        }

        GameObject emptyGO = UnityEngine.Object.Instantiate(prefab) as GameObject;
		
        if (parent != null)
        {            
            emptyGO.transform.parent = parent.transform;
            emptyGO.transform.localPosition = Vector3.zero;
        }
        
        if (emptyGO.activeSelf == false)
		{
			prefab = null;
        	return;	
		}
			
        
        AudioSource audioSource = emptyGO.GetComponent<AudioSource>();

        if (audioSource == null)
        {
			prefab = null;
            return;	
        }

        if (pSourceSFX != null && audioSource.enabled && audioSource.gameObject && audioSource.gameObject.activeInHierarchy)
        {
			audioSource.clip = clip;
			audioSource.volume = pSourceSFX.volume;
            audioSource.loop = false;
            audioSource.playOnAwake = true;
            audioSource.PlayOneShot(clip);
		}

		prefab = null;
	}

	#endregion

    #region Jingles Methods

    public bool isJingleSourceReadyToPlay()
    {
        return (!pSourceJingle || !pSourceJingle.enabled || !pSourceJingle.gameObject || !pSourceJingle.gameObject.activeInHierarchy || pSourceJingle.volume <= 0) ? false : true;
    }

    public void playJingle(string filename)
    {
        if (!isJingleSourceReadyToPlay())
        {
            return;
        }

        if (!isValidFileType(filename))
        {
            return;
        }

        string fileToLoad = Preferences.pathToGameSoundDataFile(filename);

        if (SystemUtil.isOnDevelopmentBuild())
        {
            if ((SystemUtil.isOnAndroidDevice() && !SystemUtil.fileExists(fileToLoad)) || (!SystemUtil.isOnAndroidDevice() && !SystemUtil.streamingAssetFileExists(fileToLoad)))
            {
                Debugger.LogError(">> playJingle >> SoundFileNotFound : fileToLoad = " + fileToLoad);

                if (Preferences.showSoundNotFoundAlert)
                    MonoSingleton<AlertManager>.Instance.alertSoundFileNotFound();

                return;
            }
        }

        StartCoroutine(this.loadSound(fileToLoad, this.playOneShotJingle));
    }

    protected void playOneShotJingle(AudioClip clip, GameObject parent)
    {
        if (!isJingleSourceReadyToPlay())
        {
            return;
        }

        if (clip == null)
        {
            return;
        }

        // When the assigned clip has the same name as the new one, the jingle source is stopped
        // before the new play starts.
        if (this.pSourceJingle.clip != null && this.pSourceJingle.clip.name == clip.name)
        {
            this.pSourceJingle.Stop();
        }

        this.pSourceJingle.clip = clip;
        this.pSourceJingle.loop = false;
        this.pSourceJingle.playOnAwake = true;

        this.pSourceJingle.PlayOneShot(this.pSourceJingle.clip);
    }

    #endregion
	
	#region Conveniance methods

	/// <summary>
	/// Plays only files whose path contains "{MainMenu}".
	/// </summary>
	public void loadAndPlayMainMenuMusics()
    {
        this.loadMusicFileNames(new string[] { "{MainMenu}" }, false);
        this.playMusic();
    }

	/// <summary>
	/// Builds the category list "{Common}" plus "{alias}" for the nation of each human player with
	/// a valid nation id, and keeps files matching any one of them. For example, one human player
	/// whose nation alias is A gives the filters {Common} and {A}.
	/// </summary>
	public void loadAndPlayGameMusics()
    {
		List<string> lCategories = new List<string>();
		
		lCategories.Add("{Common}");
		
		Player[] pHumanPlayersArray = MonoSingleton<GameController>.Instance.players.humanPlayerList;
		
		if (pHumanPlayersArray != null && pHumanPlayersArray.Length > 0)
		{
			Nation tNation = null;
			
			foreach (Player player in pHumanPlayersArray)
			{
				if (player.nationId == null || player.nationId.valid() == false)
				{
					continue;
				}

                tNation = player.nationId.toNation();
				
				lCategories.Add("{" + tNation.alias + "}");
			}
		} 
		
		// Load Theme Music for Human player nationalities only currently :
		this.loadMusicFileNames(lCategories.ToArray(), false);
		
        // Start Play :
        this.playMusic();

	}
	
	#endregion
	
}
