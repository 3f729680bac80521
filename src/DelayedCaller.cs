/*
 * Runs a callback once or repeatedly after a delay by adding a DelayedCaller component to one
 * shared persistent object named "_DelayedCaller". A static dictionary tracks live callers so they
 * can be cancelled by reference object, by callback or all at once. Callers flagged dontKill are
 * skipped by every cancel path except calling kill on the instance itself. Timing uses
 * InvokeRepeating on scaled time, or a realtime coroutine when unscaled time is requested. Each
 * firing resets startedTime, which remainTime reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class DelayedCaller : MonoBehaviour
{
    public const string ON_DELAYED_CALLER_KILLEVERY_CALLED = "OnDelayedCallerKilleveryCalled";
    
    static Dictionary<DelayedCaller, Delegate> callers = new Dictionary<DelayedCaller, Delegate>();
	static GameObject root;

	public Action callBack;
    public object refer;
	public float time;
	
	float startedTime;
	[NonSerialized]
	public int repeated;

	public bool isLoop;
	public bool dontKill;
	
	/// <summary>
	/// The root object is created lazily on the first call, and negative delays are clamped to
	/// zero. The returned component can be kept to read remainTime or to call kill directly.
	/// </summary>
	public static DelayedCaller DelayedCall(object refer, float time, Action callBack, bool isLoop = false, bool dontKill = false, bool useUnscaledTime = false)
	{
		if(root == null) {
			root = new GameObject("_DelayedCaller");
			DontDestroyOnLoad(root);
		}
        
		if(time < 0f) {
			time = 0f;
		}
        
        DelayedCaller caller = root.AddComponent<DelayedCaller>();
		caller.refer = refer;
		caller.time = time;
		caller.callBack = callBack;
		caller.isLoop = isLoop;
		caller.dontKill = dontKill;
        if(useUnscaledTime) {
            caller.StartCoroutine(caller.UnscaledTimer());
        } else {
            caller.InvokeRepeating("OnTime", time, time);
        }
		// remainTime measures from startedTime, so a caller with time 2 started at fixedTime 10
		// reports 0.5 at fixedTime 11.5.
		caller.startedTime = Time.fixedTime;
        
        callers.Add(caller, callBack);
        return caller;
	}
	
	public static DelayedCaller DelayedCall(float time, Action callBack, bool isLoop = false, bool dontKill = false, bool useUnscaledTime = false)
	{
		return DelayedCall(root, time, callBack, isLoop, dontKill, useUnscaledTime);
	}
    
    public static void KillOf(object refer)
	{
		if(callers != null) {
			// Keys are copied into a list first because kill removes entries from the dictionary
			// during the loop.
			List<DelayedCaller> _callers = new List<DelayedCaller>();
			foreach (KeyValuePair<DelayedCaller, Delegate> pair in callers) {
				_callers.Add(pair.Key);
			}
			
			foreach (DelayedCaller _c in _callers) { 
				if(_c.refer == refer && _c != null && !_c.dontKill) {
					_c.kill();
				}
			}
		}
	}
	
	public static void KillEvery()
	{
		// Listeners are notified before any caller is removed.
		Messenger.Broadcast(ON_DELAYED_CALLER_KILLEVERY_CALLED);

		if(callers != null) {
			List<DelayedCaller> _callers = new List<DelayedCaller>();
			foreach (KeyValuePair<DelayedCaller, Delegate> pair in callers) {
				_callers.Add(pair.Key);
			}

            foreach (DelayedCaller _c in _callers) { 
				if(!_c.dontKill) {
					_c.kill();
				}
            }
		}
	}
	
	public static void Kill(Action callBack)
	{
		if(callers != null) {
			List<DelayedCaller> _callers = new List<DelayedCaller>();
			foreach (KeyValuePair<DelayedCaller, Delegate> pair in callers) {
				_callers.Add(pair.Key);
			}
			
			foreach (DelayedCaller _c in _callers) { 
				if(_c.callBack == callBack && !_c.dontKill) {
					_c.kill();
				}
			}
		}
	}
	
	public float remainTime
	{
		get {
			// This goes negative once the delay passes without OnTime having reset startedTime.
			return time + (startedTime - Time.fixedTime);
		}
	}
    
    public void kill()
    {
        // The ContainsKey check makes repeated kill calls harmless, because the second call finds
        // nothing to cancel.
        if(callers.ContainsKey(this)) {
            CancelInvoke("OnTime");
            StopAllCoroutines();
            callers.Remove(this);
            Destroy(this);
        }
    }
    
    // Waits in real seconds, so Time.timeScale does not slow it.
    IEnumerator UnscaledTimer()
    {
        do {
            yield return new WaitForSecondsRealtime(time);
            OnTime();
        } while(isLoop);
    }
    
    void OnTime()
    {
        // A one-shot caller is unregistered before its callback runs. Destroy takes effect only
        // after the frame's update, so the callback and the repeated increment still execute.
        if(!isLoop) {
            kill();
        }

		startedTime = Time.fixedTime;
        callBack();
		repeated ++;
    }
    
    void OnApplicationQuit()
    {
        if(root != null) {
            Destroy(root);
        }
    }
}
