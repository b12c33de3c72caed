/*
 * Plays a bubble animation, then reports and removes itself: Play starts the "play" state, stores
 * the callback and starts a one-second timer that invokes it and destroys the object.
 */
using System;
using System.Collections;
using PriveLio;
using PriveLio.Diagnostics;
using UnityEngine;


public class LadybugBubbleHandler : BMRecycler
{
	public Animator animator;

    public Action _OnComplete = null;

    public void DoDataExchange()
    {
    }

    public void Play(Action OnComplete)
    {
        animator.Play("play");
        _OnComplete = OnComplete;
        StartCoroutine(StartAnimation());
    }
    
    private IEnumerator StartAnimation()
    {
        yield return new WaitForSeconds(1.0f);
        Debugger.Assert(this != null, "LadybugBubbleHandler  == null");
        if (this != null)
        {
            // The callback only fires from this timer path; OnDisable destroys the object without
            // invoking it.
            _OnComplete?.Invoke();
            Destroy(gameObject);
        }
    }

    //어쩔수 없이 사용함.
    private void OnDisable()
    {
        if (this != null)
        {
            Destroy(gameObject);
        }
    }
}
