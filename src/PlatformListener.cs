/*
 * Relays string callbacks into static C# events. A lazily created singleton component receives
 * calls on its public methods, logs most of them, and forwards each argument to the matching
 * event. For the payment-validity and network events it first converts the text to a bool.
 * Subscribers attach to the static events and need no reference to the instance; Instance only
 * makes sure a receiving component exists, reusing one already in the scene or creating a
 * persistent one.
 */
using System;
using UnityEngine;

public class PlatformListener : MonoBehaviour
{
    private static PlatformListener _instance;
    public static PlatformListener Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so a stale
            // reference is replaced on the next access.
            if (_instance == null)
            {
                // Prefers a component already in the scene, so a placed instance is reused rather
                // than duplicated.
                _instance = FindObjectOfType(typeof(PlatformListener)) as PlatformListener;
                if (_instance == null)
                {
                    GameObject go = new GameObject("PlatformListener");
                    _instance = go.AddComponent<PlatformListener>();
                    // The created object survives scene loads, so callbacks keep arriving after
                    // level changes.
                    DontDestroyOnLoad(go);
                }
            }
            return _instance;
        }
    }

    public static event Action<string> onRewardAdEvent;
    public static event Action<string> onPaymentEvent;
    public static event Action<bool> onPaymentCheckValidEvent;
    public static event Action<string> onOpenUrlEvent;
    public static event Action<string> onLikeEvent;
    public static event Action<string> onCreateSuccessEvent;
    public static event Action<bool> onNetworkChangedEvent;
    public static event Action<string> onPlayersRequestedEvent;
    public static event Action<string> onSigninSuccess;
    public static event Action<string> onTicked;
    public void Ticked(string adPlacement)
    {
        // Every handler fires its event only when at least one subscriber is attached; with none,
        // the call does nothing beyond the log.
        if (onTicked != null && onTicked.GetInvocationList().Length > 0)
        {
            onTicked(adPlacement);
        }
    }
    public void OnRewardAd(string adPlacement)
    {
        Debug.Log("OnRewardAd " + adPlacement);
        if (onRewardAdEvent != null && onRewardAdEvent.GetInvocationList().Length > 0)
        {
            onRewardAdEvent(adPlacement);
        }
    }

    public void OnPayment(string paymentPlacement)
    {
        Debug.Log("OnPayment " + paymentPlacement);
        if (onPaymentEvent != null && onPaymentEvent.GetInvocationList().Length > 0)
        {
            onPaymentEvent(paymentPlacement);
        }
    }

    public void OnSigninSuccess(string str)
    {
        Debug.Log("OnSigninSuccess ");
        if (onSigninSuccess != null && onSigninSuccess.GetInvocationList().Length > 0)
        {
            // The received argument is ignored; subscribers always get an empty string.
            onSigninSuccess(String.Empty);
        }
    }

    public void OnPaymentCheckValid(string isValid)
    {
        Debug.Log("OnPaymentCheckValid " + isValid);
        if (onPaymentCheckValidEvent != null && onPaymentCheckValidEvent.GetInvocationList().Length > 0)
        {
            // The comparison ignores case, so "True" or "TRUE" give true, and any other text,
            // including an empty string, gives false. The conversion happens only when a
            // subscriber exists.
            if(isValid.ToLower().Equals("true"))
            {
                onPaymentCheckValidEvent(true);
            }
            else
            {
                onPaymentCheckValidEvent(false);
            }
        }
    }

    public void OnOpenUrl(string plusName)
    {
        Debug.Log("OnOpenUrl " + plusName);
        if (onOpenUrlEvent != null && onOpenUrlEvent.GetInvocationList().Length > 0)
        {
            onOpenUrlEvent(plusName);
        }
    }

    public void OnLike(string plusName)
    {
        Debug.Log("OnLike " + plusName);
        if (onLikeEvent != null && onLikeEvent.GetInvocationList().Length > 0)
        {
            onLikeEvent(plusName);
        }
    }

    public void OnNetworkStateChanged(string isValid)
    {
        Debug.Log("OnNetworkStateChanged " + isValid);
        if (onNetworkChangedEvent != null && onNetworkChangedEvent.GetInvocationList().Length > 0)
        {
            // Same rule as OnPaymentCheckValid: only "true", in any case, reports true; anything
            // else reports false.
            if(isValid.ToLower().Equals("true"))
            {
                onNetworkChangedEvent(true);
            }
            else
            {
                onNetworkChangedEvent(false);
            }
        }
    }

    public void OnPlayerRequested(string players)
    {
        Debug.Log("OnPlayerRequested " + players);
        if (onPlayersRequestedEvent != null && onPlayersRequestedEvent.GetInvocationList().Length > 0)
        {
            onPlayersRequestedEvent(players);
        }
    }
}
