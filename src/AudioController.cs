/*
 * Plays, stops and scales the game's music and sound effects, each sound on its own AudioSource
 * assigned in the inspector. Awake keeps one instance in the static Instance, collects every child
 * AudioSource for the pause helpers and records each source's starting volume. Each play method
 * later multiplies that stored base by GameManager options.volume. Effect methods check
 * options.soundFx, interface and licence sounds check options.uiSound, and the two soundtracks
 * check options.music; when the flag is off the source is stopped and the call returns. Scene load
 * and unload events, and pause, volume and soundtrack events on Delegates, switch between menu and
 * level music by whether the active scene is named Menu.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Expects its child objects to hold the sources; a second copy destroys its own game object in
/// Awake and never becomes Instance.
/// </summary>
public class AudioController : MonoBehaviour {

	/// <summary>
	/// Each serialized source plays one sound; the Header and Space attributes only group them in
	/// the inspector. Every one must be assigned, because GetOrgVolumes reads its volume without a
	/// null check.
	/// </summary>
	[Header("SOUNDTRACK")]
	[SerializeField] private AudioSource		menuSoundtrack;
	[SerializeField] private AudioSource		levelSoundtrack;
	[Header("BASLANGIC")]
	[SerializeField] private AudioSource 		go;
	[Header("GAME OVER")]
	[Space(5f)]
	[SerializeField] private AudioSource 		finish;
	[SerializeField] private AudioSource 		hiscore;
	[SerializeField] private AudioSource 		gameOverRow;
	[SerializeField] private AudioSource 		totalEarnings;
	[SerializeField] private AudioSource 		counter;
	[SerializeField] private AudioSource 		gameOver;
	[SerializeField] private AudioSource 		crowd;
	[Header("GENEL")]
	[Space(5f)]
	[SerializeField] private AudioSource		achievementUnlocked;
	[SerializeField] private AudioSource		checkpoint;
	[SerializeField] private AudioSource 		drifting;
	[SerializeField] private AudioSource 		overtake;
	[SerializeField] private AudioSource 		prize;
	[SerializeField] private AudioSource 		fxOpen;
	[SerializeField] private AudioSource 		timeAlert;
	[SerializeField] private AudioSource 		timeCounter;
	[SerializeField] private AudioSource 		flip;
	[SerializeField] private AudioSource 		coin;
	[SerializeField] private AudioSource 		driftEarned;
	[Header("BUTONLAR/UI")]
	[Space(5f)]
	[SerializeField] private AudioSource 		unlock;
	[SerializeField] private AudioSource 		upgrade;
	[SerializeField] private AudioSource 		paint;
	[SerializeField] private AudioSource 		errorMsg;
	[Header("LISANS")]
	[Space(5f)]
	[SerializeField] private AudioSource 		courseSucceed;
	[SerializeField] private AudioSource 		courseFailed;
	[SerializeField] private AudioSource 		licensePassed;
	[SerializeField] private AudioSource 		bonusCarUnlocked;

	/// <summary>
	/// Set by the first Awake to run, and callers reach the sound methods through it; later copies
	/// destroy themselves before assigning it.
	/// </summary>
	public static AudioController 				Instance;

	/// <summary>
	/// Base volumes read from the sources in Awake. Play methods always set volume to base times
	/// options.volume, so scaling never compounds: a base of 0.6 with a setting of 0.5 gives 0.3,
	/// and a later setting of 1 gives 0.6 again rather than 0.3.
	/// </summary>
	private float								goOrgVol;
	private float								finishOrgVol;
	private float								hiscoreOrgVol;
	private float								gameOverRowOrgVol;
	private float								totalEarningsOrgVol;
	private float								counterOrgVol;
	private float								gameoverOrgVol;
	private float								achievementUnlockedOrgVol;
	private float								checkpointOrgVol;
	private float								driftingOrgVol;
	private float								overtakeOrgVol;
	private float								prizeOrgVol;
	private float								fxOpenOrgVol;
	private float								timeAlertOrgVol;
	private float								timeCounterOrgVol;
	private float								flipOrgVol;
	private float								menuSoundtrackOrgVol;
	/// <summary>
	/// Starts as the inspector value but is replaced by the track's musicVolume each time a level
	/// scene loads.
	/// </summary>
	private float								levelSoundtrackOrgVol;
	private float								coinOrgVol;
	private float								crowdOrgVol;
	private float								driftEarnedOrgVol;
	private float								unlockOrgVol;
	private float								upgradeOrgVol;
	private float								paintOrgVol;
	private float								errorMsgOrgVol;
	private float								courseSucceedOrgVol;
	private float								courseFailedOrgVol;
	private float								licensePassedOrgVol;
	private float								bonusCarUnlockedOrgVol;

	/// <summary>
	/// Filled once in Awake; the pause, resume and mute-on-pause loops walk only this array, so
	/// sources added afterwards are not covered.
	/// </summary>
	private AudioSource[]						sources;

	/// <summary>
	/// True for any active scene whose name is not exactly Menu. It reads the active scene at the
	/// moment of the call, not a scene passed to a handler.
	/// </summary>
	private bool								isLevelScene{get{ return SceneManager.GetActiveScene().name!="Menu"; }}

	void OnAdWillDisplay(){
		
	}


	/// <summary>
	/// Before level music starts, the base volume and clip are replaced from the track entry keyed
	/// by scene.name, so LevelSoundtrack scales the new track's own volume. Each level scene
	/// therefore needs a matching entry in tracksByName.
	/// </summary>
	void OnSceneLoaded(Scene scene, LoadSceneMode mode){
		if(isLevelScene){
			levelSoundtrackOrgVol = GameManager.Instance.tracksByName[scene.name].musicVolume;
			levelSoundtrack.clip = GameManager.Instance.tracksByName[scene.name].soundtrack;
			LevelSoundtrack(true);
		}else{
			MenuSoundtrack(true);
		}
	}

	/// <summary>
	/// Stops whichever soundtrack matches the scene that is active when the unload event fires.
	/// </summary>
	void OnSceneUnLoaded(Scene scene){
		if(isLevelScene){
			LevelSoundtrack(false);
		}else{
			MenuSoundtrack(false);
		}
	}

	void Awake(){
		// A duplicate returns before touching Instance, sources or the base volumes.
		if (Instance!=null && Instance!=this) {	Destroy (gameObject); return;	}
		Instance = this;
		// The true argument includes inactive children, so sources on disabled objects are still
		// paused and muted with the rest.
		sources = GetComponentsInChildren<AudioSource>(true);
		GetOrgVolumes();
	}

	/// <summary>
	/// Stops 16 sources through their own methods; TimeUp and GameOver both reach gameOver. Go,
	/// GameOverRow, TotalEarnings, AchievementUnlocked, Overtaked, FxOpen, Flip, Coin, the menu
	/// music and the Unlock, Upgrade, Paint and ErrorMsg sounds are left alone. Because the normal
	/// methods run, volumes are refreshed as a side effect, and a disabled option still ends in
	/// Stop.
	/// </summary>
	public void StopAll(){
		Prize(false);
		Drifting(false);
		DriftEarned(false);
		// TimeUp forwards to GameOver, so gameOver is stopped here and again at the end of the
		// list.
		TimeUp(false);
		TimeAlert(false);
		CrowdClapping(false);
		LevelSoundtrack(false);
		HiScore(false);
		Finished(false);
		CourseFailed(false);
		CourseSucceed(false);
		LicensePassed(false);
		Counter(false);
		TimeCounter(false);
		BonusCarUnlocked(false);
		Checkpoint(false);
		GameOver(false);
	}

	/// <summary>
	/// Each subscription here is removed one for one in OnDisable, so a disabled controller
	/// receives no pause, volume, soundtrack or scene events.
	/// </summary>
	void OnEnable(){
		Delegates.OnGamePaused += OnGamePaused;
		Delegates.OnVolumeChanged += OnVolumeChanged;
		Delegates.OnSoundtrackStateChanged += OnSoundtrackStateChanged;
		SceneManager.sceneLoaded += OnSceneLoaded;
		SceneManager.sceneUnloaded += OnSceneUnLoaded;
		Delegates.OnAdWillDisplay += OnAdWillDisplay;
	}

	/// <summary>
	/// Only sources playing at that moment are paused, so stopped ones stay stopped. An exception
	/// ends the loop, skipping any remaining sources, and its message is logged.
	/// </summary>
	public void PauseAll(){
		try{
			foreach (AudioSource src in sources) {
				if (src.isPlaying)
					src.Pause();
			}
		}catch(Exception e){
			Custom.DebugLog(e.Message,Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Calls UnPause on every collected source, not only those PauseAll paused. As in PauseAll, an
	/// exception ends the loop and is logged.
	/// </summary>
	public void ResumeAll(){
		try{
			for (int i = 0; i < sources.Length; i++) {
				AudioSource src=sources[i];
				src.UnPause();
			}
		}catch(Exception e){
			Custom.DebugLog(e.Message,Custom.DebugType.None);
		}
	}

	void OnDisable(){
		try{
			Delegates.OnGamePaused -= OnGamePaused;
			Delegates.OnVolumeChanged -= OnVolumeChanged;
			Delegates.OnSoundtrackStateChanged -= OnSoundtrackStateChanged;
			SceneManager.sceneLoaded -= OnSceneLoaded;
			SceneManager.sceneUnloaded -= OnSceneUnLoaded;
			Delegates.OnAdWillDisplay -= OnAdWillDisplay;
		}catch(Exception e){
			
		}
	}

	/// <summary>
	/// Turning a soundtrack on still goes through the options.music check inside MenuSoundtrack or
	/// LevelSoundtrack.
	/// </summary>
	void OnSoundtrackStateChanged(bool state){

		if(isLevelScene){
			LevelSoundtrack(state);
		}else{
			MenuSoundtrack(state);
		}
	}

	/// <summary>
	/// Rescales only the two soundtracks at once, without checking options.music or tweening.
	/// Effect sources pick up the new setting the next time their own method runs. Example: a menu
	/// base of 0.8 and vol 0.5 give 0.4.
	/// </summary>
	void OnVolumeChanged(float vol){
		menuSoundtrack.volume = menuSoundtrackOrgVol * vol;
		levelSoundtrack.volume = levelSoundtrackOrgVol * vol;
	}

	/// <summary>
	/// Pausing mutes sources instead of pausing them, so they keep advancing silently; only sources
	/// playing at that moment are muted. Unpausing clears mute on every muted source, which also
	/// undoes a mute set by MuteLevelSoundtrack.
	/// </summary>
	void OnGamePaused(bool isPaused){
		for (int i = 0; i < sources.Length; i++) {
			AudioSource src=sources[i];
			if(isPaused && src.isPlaying){
				src.mute = true;
			}else if(!isPaused && src.mute){
				src.mute = false;
			}
		}
	}

	/// <summary>
	/// Runs in Awake with no try block, so an unassigned source throws here and every base read
	/// after it stays at its default of 0.
	/// </summary>
	void GetOrgVolumes(){
		courseSucceedOrgVol = courseSucceed.volume;
		courseFailedOrgVol = courseFailed.volume;
		licensePassedOrgVol = licensePassed.volume;
		bonusCarUnlockedOrgVol = bonusCarUnlocked.volume;
		goOrgVol = go.volume;
		finishOrgVol = finish.volume;
		hiscoreOrgVol = hiscore.volume;
		gameOverRowOrgVol = gameOverRow.volume;
		totalEarningsOrgVol = totalEarnings.volume;
		counterOrgVol = counter.volume;
		gameoverOrgVol = gameOver.volume;
		achievementUnlockedOrgVol = achievementUnlocked.volume;
		checkpointOrgVol = checkpoint.volume;
		driftingOrgVol = drifting.volume;
		overtakeOrgVol = overtake.volume;
		prizeOrgVol = prize.volume;
		fxOpenOrgVol = fxOpen.volume;
		timeAlertOrgVol = timeAlert.volume;
		timeCounterOrgVol = timeCounter.volume;
		flipOrgVol = flip.volume;
		// The two soundtrack bases are used by OnVolumeChanged as well as by the soundtrack
		// methods.
		menuSoundtrackOrgVol = menuSoundtrack.volume;
		levelSoundtrackOrgVol = levelSoundtrack.volume;
		coinOrgVol = coin.volume;
		crowdOrgVol = crowd.volume;
		driftEarnedOrgVol = driftEarned.volume;
		unlockOrgVol = unlock.volume;
		upgradeOrgVol = upgrade.volume;
		paintOrgVol = paint.volume;
		errorMsgOrgVol = errorMsg.volume;
	}

	/// <summary>
	/// Shared pattern for most effect methods. It returns when the source or clip is missing, and
	/// stops and returns when options.soundFx is off, even if play is true. Otherwise it rescales
	/// from the stored base and starts the clip only if it is not already playing, so repeated
	/// calls do not restart it; play false stops it. With no GameManager.Instance the volume is
	/// left as it is and the sound still plays.
	/// </summary>
	public void Go(bool play = true)
	{
		try	{
			if(go==null || go.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { go.Stop(); return; }
				go.volume = goOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !go.isPlaying) 
				go.Play();
			else if(!play){
			    go.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Go({1})",e.Message,play),Custom.DebugType.None);
		}
	}
	public void Finished(bool play = true)
	{
		try	{
			if(finish==null || finish.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { finish.Stop(); return; }
				finish.volume = finishOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !finish.isPlaying) 
				finish.Play();
			else if(!play){
			    finish.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Finished({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Unlike its neighbours, play has no default here, so every caller must pass it.
	/// </summary>
	public void CrowdClapping(bool play)
	{
		try	{
			if(crowd==null || crowd.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { crowd.Stop(); return; }
				crowd.volume = crowdOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !crowd.isPlaying) 
				crowd.Play();
			else if(!play){
			    crowd.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: CrowdClapping({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void HiScore(bool play = true)
	{
		try	{
			if(hiscore==null || hiscore.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { hiscore.Stop(); return; }
				hiscore.volume = hiscoreOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !hiscore.isPlaying) 
				hiscore.Play();
			else if(!play){
			    hiscore.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: HiScore({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Uses PlayOneShot, so each call with play true starts another overlapping copy even while one
	/// is sounding, unlike the methods guarded by isPlaying.
	/// </summary>
	public void GameOverRow(bool play = true)
	{
		try	{
			if(gameOverRow==null || gameOverRow.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { gameOverRow.Stop(); return; }
				gameOverRow.volume = gameOverRowOrgVol*GameManager.Instance.options.volume;
			}

			if(play){
				gameOverRow.PlayOneShot(gameOverRow.clip);
			}else if(!play){
			    gameOverRow.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: GameOverRow()",e.Message),Custom.DebugType.None);
		}
	}

	public void TotalEarnings(bool play = true)
	{
		try	{
			if(totalEarnings==null || totalEarnings.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { totalEarnings.Stop(); return; }
				totalEarnings.volume = totalEarningsOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !totalEarnings.isPlaying)
				totalEarnings.Play();
			else if(!play)
			    totalEarnings.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: TotalEarnings()",e.Message),Custom.DebugType.None);
		}
	}

	public void Counter(bool play = true)
	{
		try	{
			if(counter==null || counter.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { counter.Stop(); return; }
				counter.volume = counterOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !counter.isPlaying)
				counter.Play();
			else if(!play)
			    counter.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Counter({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void AchievementUnlocked(bool play = true)
	{
		try	{
			if(achievementUnlocked==null || achievementUnlocked.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { achievementUnlocked.Stop(); return; }
				achievementUnlocked.volume = achievementUnlockedOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !achievementUnlocked.isPlaying)
				achievementUnlocked.Play();
			else if(!play)
			    achievementUnlocked.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: AchievementUnlocked({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void Checkpoint(bool play = true)
	{
		try	{
			if(checkpoint==null || checkpoint.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { checkpoint.Stop(); return; }
				checkpoint.volume = checkpointOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !checkpoint.isPlaying)
				checkpoint.Play();
			else if(!play)
			    checkpoint.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Checkpoint({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void Drifting(bool play = true)
	{
		try	{
			if(drifting==null || drifting.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { drifting.Stop(); return; }
				drifting.volume = driftingOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !drifting.isPlaying)
				drifting.Play();
			else if(!play)
			    drifting.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Drifting({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Plays one-shots like GameOverRow, so overtakes in quick succession each layer a new copy of
	/// the clip.
	/// </summary>
	public void Overtaked(bool play = true)
	{
		try	{
			if(overtake==null || overtake.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { overtake.Stop(); return; }
				overtake.volume = overtakeOrgVol*GameManager.Instance.options.volume;
			}

			if(play){
				overtake.PlayOneShot(overtake.clip);
			}else if(!play){
			    overtake.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Overtake()",e.Message),Custom.DebugType.None);
		}
	}

	public void Prize(bool play = true)
	{
		try	{
			if(prize==null || prize.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { prize.Stop(); return; }
				prize.volume = prizeOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !prize.isPlaying)
				prize.Play();
			else if(!play)
			    prize.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Prize({1})",e.Message,play),Custom.DebugType.None);
		}
	}


	public void FxOpen(bool play = true)
	{
		try	{
			if(fxOpen==null || fxOpen.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { fxOpen.Stop(); return; }
				fxOpen.volume = fxOpenOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !fxOpen.isPlaying)
				fxOpen.Play();
			else if(!play)
			    fxOpen.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: FxOpen({1})",e.Message,play),Custom.DebugType.None);
		}
	}


	public void TimeAlert(bool play = true)
	{
		try {
			if(timeAlert==null || timeAlert.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { timeAlert.Stop(); return; }
				timeAlert.volume = timeAlertOrgVol*GameManager.Instance.options.volume;
			}
			// If the clip is silent, a call plays it once with loop off. A second call while it is
			// still sounding switches loop on, so repeated alerts become a continuous sound until
			// play false stops it. loop stays true after Stop until the next fresh start sets it
			// back to false.
			if(play) {
				if (timeAlert.isPlaying)
					timeAlert.loop = true;
				else {
					timeAlert.loop = false;
					timeAlert.Play ();
				}

				
			}else if(!play) {
				timeAlert.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: TimeAlert({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Plays one-shots, so each call overlaps any copy still sounding from the previous one.
	/// </summary>
	public void TimeCounter(bool play = true)
	{
		try	{
			if(timeCounter==null || timeCounter.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { timeCounter.Stop(); return; }
				timeCounter.volume = timeCounterOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				timeCounter.PlayOneShot(timeCounter.clip);
			}else if(!play) {
				timeCounter.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: TimeCounter({1})",e.Message,play),Custom.DebugType.None);
		}
	}


	/// <summary>
	/// Has no source of its own and uses gameOver with gameOver's base volume.
	/// </summary>
	public void TimeUp(bool play){
		GameOver(play);
	}

	public void GameOver(bool play = true)
	{
		try	{
			if(gameOver==null || gameOver.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { gameOver.Stop(); return; }
				gameOver.volume = gameoverOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !gameOver.isPlaying)
				gameOver.Play();
			else if(!play)
			    gameOver.Stop();
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: GameOver({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void Flip(bool play = true){
		try{
			if(flip==null || flip.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { flip.Stop(); return; }
				flip.volume = flipOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !flip.isPlaying) 
				flip.Play();
			else if(!play){
			    flip.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Flip()",e.Message),Custom.DebugType.None);
		}
	}


	/// <summary>
	/// Gated by options.music rather than soundFx; otherwise it follows the same steps as Go.
	/// </summary>
	public void MenuSoundtrack(bool play = true)
	{
		try	{
			if(menuSoundtrack==null || menuSoundtrack.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.music) { menuSoundtrack.Stop(); return; }
				menuSoundtrack.volume = menuSoundtrackOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !menuSoundtrack.isPlaying) 
				menuSoundtrack.Play();
			else if(!play){
			    menuSoundtrack.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: MenuSoundtrack({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Gated by options.music. A rise in volume is handed to TweenVolume.Begin with 0.5 and the
	/// target instead of being set directly, while a drop or an equal value is applied at once.
	/// Example: a base of 0.8 and a setting of 1 give 0.8; if DecreaseLevelSoundtrackVolume had
	/// left the source at 0.08, the climb goes through the tween.
	/// </summary>
	public void LevelSoundtrack(bool play = true)
	{
		try	{
			if(levelSoundtrack==null || levelSoundtrack.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.music) { levelSoundtrack.Stop(); return; }
				float vol = levelSoundtrackOrgVol*GameManager.Instance.options.volume;
				// The comparison uses the source's current volume, not the base, so a track
				// lowered earlier rises through the tween.
				if(vol>levelSoundtrack.volume){
					TweenVolume.Begin(levelSoundtrack.gameObject,0.5f,vol);
				}else{
					levelSoundtrack.volume = vol;
				}
			}
			// Clears a mute left by MuteLevelSoundtrack or by OnGamePaused before playing, so
			// started or resumed music can be heard.
			if(play){
				levelSoundtrack.mute = false;
			}

			if(play && !levelSoundtrack.isPlaying) 
				levelSoundtrack.Play();
			else if(!play){
			    levelSoundtrack.Stop();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: LevelSoundtrack({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Both the disabled-option path and play false also clear mute, so a coin source muted by
	/// OnGamePaused is not left silent for its next play.
	/// </summary>
	public void Coin(bool play = true){
		try	{
			if(coin==null || coin.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { coin.Stop(); coin.mute = false; return; }
				coin.volume = coinOrgVol*GameManager.Instance.options.volume;
			}

			if(play && !coin.isPlaying) 
				coin.Play();
			else if(!play){
			    coin.Stop();
				coin.mute = false;
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Coin({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// With slow true the music drops to miktar times its normal level, whatever options.music
	/// says. With slow false it returns to the normal level only when music is enabled. Example:
	/// base 0.8, setting 1 and miktar 0.1 give 0.08. GameManager.Instance is used here without a
	/// null check, so a missing manager ends in the logged catch.
	/// </summary>
	public void DecreaseLevelSoundtrackVolume(bool slow = true,float miktar = 0.1f){
		try{
			if(levelSoundtrack==null || levelSoundtrack.clip==null) return;
			if(slow){
				levelSoundtrack.volume = levelSoundtrackOrgVol * GameManager.Instance.options.volume * miktar;
			}else if(GameManager.Instance.options.music){
				levelSoundtrack.volume = levelSoundtrackOrgVol * GameManager.Instance.options.volume;
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: DecreaseLevelSoundtrackVolume({1})",e.Message,slow),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Mutes only while the track is playing, so it keeps running silently. LevelSoundtrack(true)
	/// or an unpause through OnGamePaused clears the mute.
	/// </summary>
	public void MuteLevelSoundtrack(){
		try{
			if(levelSoundtrack==null || levelSoundtrack.clip==null) return;
			if(levelSoundtrack.isPlaying)
				levelSoundtrack.mute = true;
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: MuteLevelSoundtrack()",e.Message),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Plays one-shots; the disabled path also clears mute, while play false only stops the source.
	/// </summary>
	public void DriftEarned(bool play){
		try{
			if(driftEarned==null || driftEarned.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.soundFx) { driftEarned.Stop(); driftEarned.mute = false; return; }
				driftEarned.volume = driftEarnedOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				driftEarned.PlayOneShot(driftEarned.clip);
			}else if(!play) {
				driftEarned.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: DriftEarned({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// From here to the end the sounds are gated by options.uiSound instead of soundFx, and each
	/// disabled path also clears mute. Unlock, Upgrade, Paint and ErrorMsg play one-shots, so calls
	/// overlap.
	/// </summary>
	public void Unlock(bool play){
		try{
			if(unlock==null || unlock.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { unlock.Stop(); unlock.mute=false; return; }
				unlock.volume = unlockOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				unlock.PlayOneShot(unlock.clip);
			}else if(!play) {
				unlock.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Unlock({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void Upgrade(bool play){
		try{
			if(upgrade==null || upgrade.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { upgrade.Stop(); upgrade.mute=false; return; }
				upgrade.volume = upgradeOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				upgrade.PlayOneShot(upgrade.clip);
			}else if(!play) {
				upgrade.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Upgrade({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void Paint(bool play){
		try{
			if(paint==null || paint.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { paint.Stop(); paint.mute = false; return; }
				paint.volume = paintOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				paint.PlayOneShot(paint.clip);
			}else if(!play) {
				paint.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: Paint({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void ErrorMsg(bool play){
		try{
			if(errorMsg==null || errorMsg.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { errorMsg.Stop(); errorMsg.mute = false; return; }
				errorMsg.volume = errorMsgOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				errorMsg.PlayOneShot(errorMsg.clip);
			}else if(!play) {
				errorMsg.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: ErrorMsg({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	/// <summary>
	/// Calls Play with no isPlaying check, so a call while the clip is sounding restarts it from
	/// the beginning; CourseFailed, LicensePassed and BonusCarUnlocked behave the same way.
	/// </summary>
	public void CourseSucceed(bool play){
		try{
			if(courseSucceed==null || courseSucceed.clip==null) return;
			
			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { courseSucceed.Stop(); courseSucceed.mute = false; return; }
				courseSucceed.volume = courseSucceedOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				courseSucceed.Play();
			}else if(!play) {
				courseSucceed.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: CourseSucceed({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void CourseFailed(bool play){
		try{
			if(courseFailed==null || courseFailed.clip==null) return;

			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { courseFailed.Stop(); courseFailed.mute = false; return; }
				courseFailed.volume = courseFailedOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				courseFailed.Play();
			}else if(!play) {
				courseFailed.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: CourseFailed({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void LicensePassed(bool play){
		try{
			if(licensePassed==null || licensePassed.clip==null) return;

			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { licensePassed.Stop(); licensePassed.mute = false; return; }
				licensePassed.volume = licensePassedOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				licensePassed.Play();
			}else if(!play) {
				licensePassed.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: LicensePassed({1})",e.Message,play),Custom.DebugType.None);
		}
	}

	public void BonusCarUnlocked(bool play){
		try{
			if(bonusCarUnlocked==null || bonusCarUnlocked.clip==null) return;

			if(GameManager.Instance!=null){
				if(!GameManager.Instance.options.uiSound) { bonusCarUnlocked.Stop(); bonusCarUnlocked.mute = false; return; }
				bonusCarUnlocked.volume = bonusCarUnlockedOrgVol*GameManager.Instance.options.volume;
			}

			if(play) {
				bonusCarUnlocked.Play();
			}else if(!play) {
				bonusCarUnlocked.Stop ();
			}
		}
		catch(Exception e)
		{
			Custom.DebugLog(string.Format("{0} Method: BonusCarUnlocked({1})",e.Message,play),Custom.DebugType.None);
		}
	}
}
