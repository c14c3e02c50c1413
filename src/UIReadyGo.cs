using UnityEngine;

/// <summary>
/// Countdown before a run. It steps through three number images and then switches the game to Play.
/// </summary>
public class UIReadyGo : MonoBehaviour
{
	//数字
	public UISprite num;
	//动画
	public Animator Ani;
	//背景框
	public UISprite frame;
	public GameController gameCtrl;

	//贴图名列表
	public string[] texturesNum;
	//背景框贴图
	public string[] texturesFrame;
	int NumIndex;

	AnimatorStateInfo AniInfo;

	bool NextFrame;

	bool hasPlaySound;


	void Awake(){
		AniInfo = Ani.GetCurrentAnimatorStateInfo (0);
	}

	public void forceHide ()
	{
		Ani.Stop ();
		gameObject.SetActive (false);
	}

	public void show ()
	{
		gameObject.SetActive (true);
		Ani.Play ("ReadyGo", 0);
		hasPlaySound = false;
		NextFrame = false;

		NumIndex = 0;
		onChangeImage (NumIndex);
	}

	public void hide ()
	{
		gameObject.SetActive (false);

		gameCtrl.setState (GameState.State.Play);
	}

	private void onChangeImage (int count)
	{
		if (count >= 0 && count < texturesNum.Length) {
			num.spriteName = texturesNum [count];
			frame.spriteName = texturesFrame [count];
			if (!hasPlaySound) {
				AudioController.playSound (AudioName.ReadyGo);
				hasPlaySound = true;
			}
		}
	}

	/// <summary>
	/// The first Update after each show is skipped. Each time the "ReadyGo" state ends, the next
	/// image shows and the state replays. Index 3 hides, since only 0..2 are shown.
	/// </summary>
	void Update(){
		if (NextFrame) {
			AniInfo = Ani.GetCurrentAnimatorStateInfo (0);

			if (!AniInfo.IsName ("ReadyGo")) {
				onChangeImage(NumIndex += 1);
				Ani.Play("ReadyGo",0);
			}
			if (NumIndex > 2) {
				hide();
			}
		} else {
			NextFrame = true;
		}
	}
}
