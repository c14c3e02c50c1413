/*
 * Plays the game's music and sound effects through a fixed set of AudioSource objects, one per
 * effect group. Each play request picks the clip, loop flag and source from an AudioName value.
 * Awake hands the instance to AudioController, and the first playSound call applies the saved
 * music and sound settings. pauseSounds records which sources were playing and pauses them, and
 * resumeSounds plays those same sources again; isResume keeps a second pause from overwriting that
 * record. Effects are switched off by muting their sources, while music is switched off by pausing
 * it, so the isMusicMenuPlaying flag can bring it back.
 */
using UnityEngine;

public class Audios : MonoBehaviour {

	/// <summary>
	/// playSound copies one of these clips into a source just before playing it, so several clips
	/// can share one source. The engine and both speed clips use objectCarEngine, and both item
	/// clips use objectUseItem.
	/// </summary>
	public AudioClip audioButtonPress;				// 按键音
	public AudioClip audioBuy;						// 购买成功
	public AudioClip audioCanNotBuy;				// 不能购买
	public AudioClip audioCar_SpeedNormal;			// 角色车速为正常速度
	public AudioClip audioCar_SpeedUp;				// 角色车速为速度加持
	public AudioClip audioCarBrake;					// 刹车
	public AudioClip audioCarEngine;				// 引擎声
	public AudioClip audioCarImpact;				// 碰撞声
	public AudioClip audioGameOver;					// 游戏结束
	public AudioClip audioGetGold;					// 吃金币
	public AudioClip audioGetMagnet;				// 吃磁铁
	public AudioClip audioMusic_Menu;				// 背景音乐
	public AudioClip audioOnAccelerateRoad;			// 行驶在加速道路上
	public AudioClip audioOnDecelerateRoad;			// 行驶在减速道路上
	public AudioClip audioPassCar;					// 超车
	public AudioClip audioReadyGo;					// 预备声
	public AudioClip audioUseDriveFog;				// 使用迷雾
	public AudioClip audioUseHide;					// 隐身

	/// <summary>
	/// Snapshot taken by pauseSounds of which sources were playing; resumeSounds plays only the
	/// ones marked true. Apart from isMusicMenuPlaying, no method except pauseSounds writes these,
	/// so they keep their last snapshot until the next pause.
	/// </summary>
	private bool isButtonPressPlaying = false;
	private bool isBuyPlaying = false;
	private bool isCanNotBuyPlaying = false;
	private bool isCarBrakePlaying = false;
	private bool isCarEnginePlaying = false;
	private bool isCarImpactPlaying = false;
	private bool isGameOverPlaying = false;
	private bool isGetGoldPlaying = false;
	private bool isGetMagnetPlaying = false;
	/// <summary>
	/// Makes init apply the saved settings once; on later playSound calls init returns immediately.
	/// </summary>
	private bool isInit = false;
	/// <summary>
	/// Also serves as the music on/off memory: playSound sets it even when music is disabled, so
	/// turnOnMusic and resumeSounds know the menu track should be running.
	/// </summary>
	private bool isMusicMenuPlaying = false;
	private bool isOnAccelerateRoadPlaying = false;
	private bool isOnDecelerateRoadPlaying = false;
	private bool isPassCarPlaying = false;
	private bool isReadyGoPlaying = false;
	private bool isUseHidePlaying = false;

	/// <summary>
	/// Each object must carry an AudioSource. Every method fetches it with GetComponent on each
	/// use, so a missing component or unassigned object throws when that source is touched.
	/// </summary>
	public GameObject objectButtonPress;				// 按键音
	public GameObject objectBuy;						// 购买成功
	public GameObject objectCanNotBuy;					// 不能购买
	public GameObject objectCarBrake;					// 刹车
	public GameObject objectCarEngine;					// 引擎声
	public GameObject objectCarImpact;					// 碰撞声
	public GameObject objectGameOver;					// 游戏结束
	public GameObject objectGetGold;					// 吃金币
	public GameObject objectGetMagnet;					// 吃磁铁
	public GameObject objectMusic_Menu;					// 背景音乐
	public GameObject objectOnAccelerateRoad;			// 行驶在加速道路上
	public GameObject objectOnDecelerateRoad;			// 行驶在减速道路上
	public GameObject objectPassCar;					// 超车
	public GameObject objectReadyGo;					// 预备声
	public GameObject objectUseItem;					// 使用道具

	/// <summary>
	/// Compared with the gold source's playback time in seconds: a new coin sound restarts the clip
	/// only once the previous one has played longer than this.
	/// </summary>
	public float goldSoundSpace = 0.1f;					// 设置金币声间隔
	/// <summary>
	/// Master switch read only by playSound; when false, play requests are ignored, while the stop,
	/// pause, resume and mute calls still act.
	/// </summary>
	public bool isEnable = true;
	/// <summary>
	/// True while no pause snapshot is held; pauseSounds clears it, and resumeSounds and
	/// stopAllSounds set it again.
	/// </summary>
	private bool isResume = true;
	
	/// <summary>
	/// Registers this instance with AudioController as soon as the object loads, before any Start
	/// runs.
	/// </summary>
	void Awake () {
		AudioController.init (this);
	}

	/// <summary>
	/// Applies the saved GameData toggles once. On a first call before any music was requested,
	/// turnOffMusic finds isMusicMenuPlaying false and does nothing. The music setting then takes
	/// effect in playSound, which checks GameData.isMusicing itself.
	/// </summary>
	public void init() {
		if(!isInit) {
			if(!GameData.isMusicing) {		// 背景音乐不勾选时
				turnOffMusic();
			}
			if(!GameData.isSounding) {		// 游戏声音不勾选时
				turnOffEffect();
			}
			isInit = true;
		}
	}
	
	/// <summary>
	/// Guarded by isResume so repeated pause calls keep the first snapshot. A second call would
	/// otherwise see every source already paused, record false for all of them, and resumeSounds
	/// would then play nothing.
	/// </summary>
	public void pauseSounds() {
		if(isResume) {
			isResume 					= 	false;
			// The button-press, buy and can-not-buy sources are neither recorded nor paused here.
			isMusicMenuPlaying          = 	objectMusic_Menu.GetComponent<AudioSource>().isPlaying;
			
			isCarEnginePlaying          = 	objectCarEngine.GetComponent<AudioSource>().isPlaying;
			isCarBrakePlaying           = 	objectCarBrake.GetComponent<AudioSource>().isPlaying;
			isCarImpactPlaying          = 	objectCarImpact.GetComponent<AudioSource>().isPlaying;
			isGameOverPlaying           = 	objectGameOver.GetComponent<AudioSource>().isPlaying;
			isGetGoldPlaying            = 	objectGetGold.GetComponent<AudioSource>().isPlaying;
			isGetMagnetPlaying          = 	objectGetMagnet.GetComponent<AudioSource>().isPlaying;
			isOnAccelerateRoadPlaying   = 	objectOnAccelerateRoad.GetComponent<AudioSource>().isPlaying;
			isOnDecelerateRoadPlaying   = 	objectOnDecelerateRoad.GetComponent<AudioSource>().isPlaying;
			isPassCarPlaying            = 	objectPassCar.GetComponent<AudioSource>().isPlaying;
			isReadyGoPlaying            = 	objectReadyGo.GetComponent<AudioSource>().isPlaying;
			// objectUseItem is shared by the hide and fog clips, so this one flag covers whichever
			// of them was playing.
			isUseHidePlaying 			= 	objectUseItem.GetComponent<AudioSource>().isPlaying;
			
			if(isMusicMenuPlaying)          objectMusic_Menu.GetComponent<AudioSource>().Pause();
			
			if(isCarEnginePlaying)          objectCarEngine.GetComponent<AudioSource>().Pause();
			if(isCarBrakePlaying)           objectCarBrake.GetComponent<AudioSource>().Pause();
			if(isCarImpactPlaying)          objectCarImpact.GetComponent<AudioSource>().Pause();
			if(isGameOverPlaying)           objectGameOver.GetComponent<AudioSource>().Pause();
			if(isGetGoldPlaying)            objectGetGold.GetComponent<AudioSource>().Pause();
			if(isGetMagnetPlaying)          objectGetMagnet.GetComponent<AudioSource>().Pause();
			if(isOnAccelerateRoadPlaying)   objectOnAccelerateRoad.GetComponent<AudioSource>().Pause();
			if(isOnDecelerateRoadPlaying)   objectOnDecelerateRoad.GetComponent<AudioSource>().Pause();
			if(isPassCarPlaying)            objectPassCar.GetComponent<AudioSource>().Pause();
			if(isReadyGoPlaying)            objectReadyGo.GetComponent<AudioSource>().Pause();
			if(isUseHidePlaying)            objectUseItem.GetComponent<AudioSource>().Pause();
		}
	}
	
	/// <summary>
	/// Picks the source and clip for soundType, sets loop, and calls Play once at the end. Play
	/// restarts a source that is already playing, so each case that must not cut itself off checks
	/// isPlaying first. An enum value with no case leaves objectToPlay null and plays nothing.
	/// </summary>
	public void playSound(AudioName soundType) {
		// Applies the saved settings on the first request, so muting is in place before the first
		// effect plays.
		init ();
		
		if(isEnable) {
			GameObject objectToPlay = null;
			
			// The menu music skips the pause check below and always loops.
			if(soundType == AudioName.Music_Menu) {
				objectMusic_Menu.GetComponent<AudioSource>().clip = audioMusic_Menu;
				objectMusic_Menu.GetComponent<AudioSource>().loop = true;
				objectToPlay = objectMusic_Menu;
				// The flag is set even when music is turned off in settings, so turnOnMusic can
				// start the track later without another request.
				if(GameData.isMusicing) objectToPlay.GetComponent<AudioSource>().Play();
				isMusicMenuPlaying = true;
			}
			else if(GameState.state != GameState.State.Pause ||
			   soundType == AudioName.ButtonPress) {
				// While the game state is Pause, only button presses get through, so menu clicks
				// stay audible and gameplay effects stay silent.
				switch(soundType) {
					case AudioName.ButtonPress:
						objectButtonPress.GetComponent<AudioSource>().clip = audioButtonPress;
						objectButtonPress.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectButtonPress;
						
						break;
					case AudioName.Buy:
						objectBuy.GetComponent<AudioSource>().clip = audioBuy;
						objectBuy.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectBuy;
						
						break;
					case AudioName.CanNotBuy:
						objectCanNotBuy.GetComponent<AudioSource>().clip = audioCanNotBuy;
						objectCanNotBuy.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectCanNotBuy;
						
						break;
					// The engine loop is left alone while it is playing, whatever clip it holds,
					// so repeated requests do not restart it.
					case AudioName.Car_Engine:
						if(!objectCarEngine.GetComponent<AudioSource>().isPlaying) {
							objectCarEngine.GetComponent<AudioSource>().clip = audioCarEngine;
							objectCarEngine.GetComponent<AudioSource>().loop = true;
							objectToPlay = objectCarEngine;
						}
						break;
					// The two speed clips share the engine source, and a request restarts it only
					// when it is stopped or holding a different clip. For example, with the
					// speed-up clip playing, a SpeedNormal request swaps the clip and restarts; a
					// second SpeedNormal then does nothing.
					case AudioName.Car_SpeedNormal:
						if(!(objectCarEngine.GetComponent<AudioSource>().isPlaying && 
						     objectCarEngine.GetComponent<AudioSource>().clip == audioCar_SpeedNormal)) {
							objectCarEngine.GetComponent<AudioSource>().clip = audioCar_SpeedNormal;
							objectCarEngine.GetComponent<AudioSource>().loop = true;
							objectToPlay = objectCarEngine;
						}
						break;
					case AudioName.Car_SpeedUp:
						if(!(objectCarEngine.GetComponent<AudioSource>().isPlaying && 
						     objectCarEngine.GetComponent<AudioSource>().clip == audioCar_SpeedUp)) {
							objectCarEngine.GetComponent<AudioSource>().clip = audioCar_SpeedUp;
							objectCarEngine.GetComponent<AudioSource>().loop = true;
							objectToPlay = objectCarEngine;
						}
						break;
					// The brake clip is not retriggered while it is still sounding.
					case AudioName.Car_Brake:
						if(!objectCarBrake.GetComponent<AudioSource>().isPlaying) {
							objectCarBrake.GetComponent<AudioSource>().clip = audioCarBrake;
							objectCarBrake.GetComponent<AudioSource>().loop = false;
							objectToPlay = objectCarBrake;
						}
						break;
					case AudioName.CarImpact:
						objectCarImpact.GetComponent<AudioSource>().clip = audioCarImpact;
						objectCarImpact.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectCarImpact;
						
						break;
					case AudioName.GameOver:
						objectGameOver.GetComponent<AudioSource>().clip = audioGameOver;
						objectGameOver.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectGameOver;
						
						break;
					// Coin sounds are throttled: a new one starts if the source is idle or the
					// current clip has played past goldSoundSpace. With 0.1, a coin at 0.05 s into
					// the previous sound is dropped, while one at 0.15 s restarts it.
					case AudioName.GetGold:
						if(!objectGetGold.GetComponent<AudioSource>().isPlaying ||
							objectGetGold.GetComponent<AudioSource>().time > goldSoundSpace) {
							objectGetGold.GetComponent<AudioSource>().clip = audioGetGold;
							objectGetGold.GetComponent<AudioSource>().loop = false;
							objectToPlay = objectGetGold;
						}
						break;
					case AudioName.GetMagnet:
						objectGetMagnet.GetComponent<AudioSource>().clip = audioGetMagnet;
						objectGetMagnet.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectGetMagnet;
						
						break;
					case AudioName.OnAccelerateRoad:
						objectOnAccelerateRoad.GetComponent<AudioSource>().clip = audioOnAccelerateRoad;
						objectOnAccelerateRoad.GetComponent<AudioSource>().loop = true;
						objectToPlay = objectOnAccelerateRoad;
						
						break;
					case AudioName.OnDecelerateRoad:
						objectOnDecelerateRoad.GetComponent<AudioSource>().clip = audioOnDecelerateRoad;
						objectOnDecelerateRoad.GetComponent<AudioSource>().loop = true;
						objectToPlay = objectOnDecelerateRoad;
						
						break;
					case AudioName.PassCar:
						objectPassCar.GetComponent<AudioSource>().clip = audioPassCar;
						objectPassCar.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectPassCar;
						
						break;
					case AudioName.ReadyGo:
						objectReadyGo.GetComponent<AudioSource>().clip = audioReadyGo;
						objectReadyGo.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectReadyGo;
						
						break;
					// Both item clips play on objectUseItem, so starting one cuts off the other.
					case AudioName.UseHide:
						objectUseItem.GetComponent<AudioSource>().clip = audioUseHide;
						objectUseItem.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectUseItem;
						break;
					case AudioName.UseDriveFog:
						objectUseItem.GetComponent<AudioSource>().clip = audioUseDriveFog;
						objectUseItem.GetComponent<AudioSource>().loop = false;
						objectToPlay = objectUseItem;
						break;
				}
				// Null when a guarded case declined to restart its source, or when soundType had
				// no case.
				if(objectToPlay != null) {
					objectToPlay.GetComponent<AudioSource>().Play();
				}
			}
		}
	}
	
	/// <summary>
	/// Plays every source that the last pause snapshot marked as playing. The flags are not cleared
	/// here, so a repeated call plays the same sources again.
	/// </summary>
	public void resumeSounds() {
		// Re-arms pauseSounds so the next pause takes a fresh snapshot.
		isResume = true;
		if(isMusicMenuPlaying)          objectMusic_Menu.GetComponent<AudioSource>().Play();
		
		
		if(isCarEnginePlaying)          objectCarEngine.GetComponent<AudioSource>().Play();
		if(isCarBrakePlaying)           objectCarBrake.GetComponent<AudioSource>().Play();
		if(isCarImpactPlaying)          objectCarImpact.GetComponent<AudioSource>().Play();
		if(isGameOverPlaying)           objectGameOver.GetComponent<AudioSource>().Play();
		if(isGetGoldPlaying)            objectGetGold.GetComponent<AudioSource>().Play();
		if(isGetMagnetPlaying)          objectGetMagnet.GetComponent<AudioSource>().Play();
		if(isOnAccelerateRoadPlaying)   objectOnAccelerateRoad.GetComponent<AudioSource>().Play();
		if(isOnDecelerateRoadPlaying)   objectOnDecelerateRoad.GetComponent<AudioSource>().Play();
		if(isPassCarPlaying)            objectPassCar.GetComponent<AudioSource>().Play();
		if(isReadyGoPlaying)            objectReadyGo.GetComponent<AudioSource>().Play();
		if(isUseHidePlaying) 			objectUseItem.GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Stops every source except the button-press one. Only the music flag is cleared, so a later
	/// turnOnMusic stays silent; the other snapshot flags keep their values.
	/// </summary>
	public void stopAllSounds() {
		objectMusic_Menu.GetComponent<AudioSource>().Stop();
		isMusicMenuPlaying = false;
		
		objectBuy.GetComponent<AudioSource>().Stop ();
		objectCanNotBuy.GetComponent<AudioSource>().Stop ();
		objectCarEngine.GetComponent<AudioSource>().Stop();
		objectCarBrake.GetComponent<AudioSource>().Stop();
		objectCarImpact.GetComponent<AudioSource>().Stop();
		objectGameOver.GetComponent<AudioSource>().Stop();
		objectGetGold.GetComponent<AudioSource>().Stop();
		objectGetMagnet.GetComponent<AudioSource>().Stop();
		objectOnAccelerateRoad.GetComponent<AudioSource>().Stop();
		objectOnDecelerateRoad.GetComponent<AudioSource>().Stop();
		objectPassCar.GetComponent<AudioSource>().Stop();
		objectReadyGo.GetComponent<AudioSource>().Stop();
		objectUseItem.GetComponent<AudioSource>().Stop();
		
		// Clears any pending pause state so the next pauseSounds records afresh.
		isResume = true;
	}
	
	/// <summary>
	/// Stops the source that soundType plays on. Several values map to one shared source, so
	/// stopping one of them also silences the others on that source.
	/// </summary>
	public void stopSound(AudioName soundType) {
		switch(soundType) {
			case AudioName.Music_Menu:
				objectMusic_Menu.GetComponent<AudioSource>().Stop();
				// Cleared so that turnOnMusic and resumeSounds no longer bring the track back.
				isMusicMenuPlaying = false;
				break;
			case AudioName.ButtonPress:
				objectButtonPress.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.Buy:
				objectBuy.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.CanNotBuy:
				objectCanNotBuy.GetComponent<AudioSource>().Stop();
				break;
			// Car_Engine, Car_SpeedNormal and Car_SpeedUp all stop objectCarEngine, whichever clip
			// it currently holds.
			case AudioName.Car_Engine:
				objectCarEngine.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.Car_SpeedNormal:
				objectCarEngine.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.Car_SpeedUp:
				objectCarEngine.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.Car_Brake:
				objectCarBrake.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.CarImpact:
				objectCarImpact.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.GameOver:
				objectGameOver.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.GetGold:
				objectGetGold.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.GetMagnet:
				objectGetMagnet.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.OnAccelerateRoad:
				objectOnAccelerateRoad.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.OnDecelerateRoad:
				objectOnDecelerateRoad.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.PassCar:
				objectPassCar.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.ReadyGo:
				objectReadyGo.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.UseHide:
				objectUseItem.GetComponent<AudioSource>().Stop();
				break;
			case AudioName.UseDriveFog:
				objectUseItem.GetComponent<AudioSource>().Stop();
				break;
		}
	}
	
	/// <summary>
	/// Mutes rather than stops, so looping effects keep running silently and are heard again from
	/// their current position when turnOnEffect unmutes them. The music source is not touched, and
	/// playSound still starts muted sources.
	/// </summary>
	public void turnOffEffect() {
		objectButtonPress.GetComponent<AudioSource>().mute = 	true;
		objectBuy.GetComponent<AudioSource>().mute = 	true;
		objectCanNotBuy.GetComponent<AudioSource>().mute = 	true;
		objectCarEngine.GetComponent<AudioSource>().mute = 	true;
		objectCarBrake.GetComponent<AudioSource>().mute = 	true;
		objectCarImpact.GetComponent<AudioSource>().mute = 	true;
		objectGameOver.GetComponent<AudioSource>().mute = 	true;
		objectGetGold.GetComponent<AudioSource>().mute = 	true;
		objectGetMagnet.GetComponent<AudioSource>().mute = 	true;
		objectOnAccelerateRoad.GetComponent<AudioSource>().mute = 	true;
		objectOnDecelerateRoad.GetComponent<AudioSource>().mute = 	true;
		objectPassCar.GetComponent<AudioSource>().mute = 	true;
		objectReadyGo.GetComponent<AudioSource>().mute = 	true;
		objectUseItem.GetComponent<AudioSource>().mute = 	true;
	}
	
	/// <summary>
	/// Pauses instead of muting and leaves isMusicMenuPlaying set, so turnOnMusic can bring the
	/// track back. If no music has been requested yet, it does nothing.
	/// </summary>
	public void turnOffMusic() {
		if(isMusicMenuPlaying)
			objectMusic_Menu.GetComponent<AudioSource>().Pause();
	}
	
	/// <summary>
	/// Undoes turnOffEffect on the same fourteen sources.
	/// </summary>
	public void turnOnEffect() {
		objectButtonPress.GetComponent<AudioSource>().mute = 	false;
		objectBuy.GetComponent<AudioSource>().mute = 	false;
		objectCanNotBuy.GetComponent<AudioSource>().mute = 	false;
		objectCarEngine.GetComponent<AudioSource>().mute = 	false;
		objectCarBrake.GetComponent<AudioSource>().mute = 	false;
		objectCarImpact.GetComponent<AudioSource>().mute = 	false;
		objectGameOver.GetComponent<AudioSource>().mute = 	false;
		objectGetGold.GetComponent<AudioSource>().mute = 	false;
		objectGetMagnet.GetComponent<AudioSource>().mute = 	false;
		objectOnAccelerateRoad.GetComponent<AudioSource>().mute = 	false;
		objectOnDecelerateRoad.GetComponent<AudioSource>().mute = 	false;
		objectPassCar.GetComponent<AudioSource>().mute = 	false;
		objectReadyGo.GetComponent<AudioSource>().mute = 	false;
		objectUseItem.GetComponent<AudioSource>().mute = 	false;
	}
	
	/// <summary>
	/// Plays the menu track only if it was requested and has not been stopped since.
	/// </summary>
	public void turnOnMusic() {
		if(isMusicMenuPlaying)
			objectMusic_Menu.GetComponent<AudioSource>().Play();
	}
}
