/*
 * Base for the UI panels: it gathers child alpha, position and scale tweens once, replays them
 * forward from their start or runs them backward, turns every child UIButton on or off, and adds
 * or removes click handlers. InitAwake must run before PlayAni or PlayAniResverse. Until then the
 * tween arrays are null and both methods do nothing. UIGameOver calls it from its own Awake.
 */
using UnityEngine;

public class UIBase : MonoBehaviour {

	protected TweenAlpha[] TweenAp;
	protected TweenPosition[] TweenPs;
	protected TweenScale[] TweenSs;  
	
	float[] from;
	float[] to;

	/// <summary>
	/// The search runs once. A tween added to a child later is not played until InitAwake runs
	/// again.
	/// </summary>
	protected virtual void InitAwake()
	{	
		TweenAp = transform.GetComponentsInChildren<TweenAlpha>();
		TweenPs = transform.GetComponentsInChildren<TweenPosition>();        
		TweenSs = transform.GetComponentsInChildren<TweenScale>(); 
	}	

	/// <summary>
	/// ResetToBeginning comes before PlayForward so each show starts from the first frame, even if
	/// an earlier play had already finished.
	/// </summary>
	protected void PlayAni()
	{
	   
		if (TweenAp != null) {
			for(int i = 0; i < TweenAp.Length; i++)
			{
				TweenAp[i].ResetToBeginning();
				TweenAp[i].PlayForward();
			}
		}						
        if (TweenPs != null) {
            for (int i = 0; i < TweenPs.Length; i++) {
                TweenPs[i].ResetToBeginning();
                TweenPs[i].PlayForward();
            }
        }		
        if (TweenPs != null) {
            for (int i = 0; i < TweenPs.Length; i++) {
                TweenPs[i].ResetToBeginning();
                TweenPs[i].PlayForward();
            }
        }
        if (TweenSs != null) {
            for (int i = 0; i < TweenSs.Length; i++) {
                TweenSs[i].ResetToBeginning();
                TweenSs[i].PlayForward();
            }
        }	
	}
	
	/// <summary>
	/// There is no reset here, so each tween runs back from wherever it stopped, including midway
	/// through a show.
	/// </summary>
	protected void PlayAniResverse()
	{	
		if (TweenAp != null) {
			for(int i = 0; i < TweenAp.Length; i++)
			{
				TweenAp[i].PlayReverse();
			}
		}						
        if (TweenPs != null) {
            for (int i = 0; i < TweenPs.Length; i++) {
                TweenPs[i].PlayReverse();
            }
        }		       
        if (TweenSs != null) {
            for (int i = 0; i < TweenSs.Length; i++) {
                TweenSs[i].PlayReverse();
            }
        }	
	}
				
	protected void SetButtonsEnable(bool enable)
	{
		// The buttons are found again on every call instead of cached, so buttons added since
		// Awake are included.
		UIButton[] buttons = transform.GetComponentsInChildren<UIButton>();
		foreach(UIButton btn in buttons)
		{
			btn.isEnabled = enable;
		} 	
	}

    protected void AddBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate) {
        if (_btn == null) {
            return;
        }
        UIEventListener listenter = UIEventListener.Get(_btn);
        listenter.onClick += _btnDelegate;
    }

    /// <summary>
    /// The delegate must be the same one passed to AddBtnDelegateEvent, or nothing is removed from
    /// onClick.
    /// </summary>
    protected void RemoveBtnDelegateEvent(GameObject _btn, UIEventListener.VoidDelegate _btnDelegate) {
        if (_btn == null) {
            return;
        }
        UIEventListener listenter = UIEventListener.Get(_btn);
        listenter.onClick -= _btnDelegate;
    }
} 
