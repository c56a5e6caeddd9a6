/*
 * Keeps a queue of toast panels ordered by sorting bias and positions only the front one on
 * screen, parking the rest at a target height of -20. Releasing a key, or calling ToastAction,
 * makes the front toast act once it is close to its target. Every queue change repositions the
 * toasts through ReorderToasts. While the queue is non-empty, a translucent fog sprite with a
 * collider exists; it is destroyed when the queue empties, and removing the last toast raises
 * UIAnimationEndedEvent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// handles all toasts, including movement and adding and removing
/// </summary>
public class ToastManager : MonoBehaviour {
    protected TextManager textManager;

    /// <summary>
    /// Sorted ascending by SortingBais after each addition; index 0 is the toast that is shown and
    /// acted on.
    /// </summary>
    protected List<ToastPanelBase> toastQueue;
    protected InfoPanelBase blockerPanel;
    protected SpriteBase fadeCover;
    protected ToastComparer myComparer;

    /// <summary>
    /// Added to each new toast's bias and then incremented, so toasts with equal base bias keep
    /// their arrival order even though List.Sort is not stable.
    /// </summary>
    protected int sortingOrder;
    protected bool queueAction, fadeExists;

    /// <summary>
    /// returns if this manager is handling toasts or not
    /// </summary>
    public bool ShowingToasts {
        get {
            if ( toastQueue.Count > 0 ) {
                return true;
            } 
            return false;
        }
    }

    private void Awake () {
        toastQueue = new List<ToastPanelBase> ();
        myComparer = new ToastComparer ();
    }

    // Update is called once per frame
    private void Update () {
        // The action fires on the first frame with no key held after a frame with a key held, that
        // is, on release.
        if ( Input.anyKey ) {
            queueAction = true;
        } else if ( queueAction ) {
            if ( toastQueue.Count > 0 ) {
                // Only a toast within 3 units of its target height can act, so input while it is
                // still moving is ignored.
                if ( Mathf.Abs ( toastQueue[0].TargetYPos - toastQueue[0].transform.position.y ) < ( 3 ) ) {
                    ToastAction ( toastQueue[0] );
                }
            }
            queueAction = false;
        }

    }

    /// <summary>
    /// adds a toast to the queue
    /// </summary>
    /// <param name="_toastPanel"></param>
    public void AddToastToQueue(ToastPanelBase _toastPanel){
        toastQueue.Add ( _toastPanel );
        _toastPanel.SortingBais += sortingOrder;
        sortingOrder++;
        toastQueue.Sort ( myComparer );
        ReorderToasts ();
    }
    /// <summary>
    /// removes a toast from the queue
    /// </summary>
    /// <param name="_toastPanel"></param>
    public void RemoveToastFromQueue ( ToastPanelBase _toastPanel ) {
        // The ended event fires whenever the queue is empty after the removal.
        toastQueue.Remove ( _toastPanel );
        _toastPanel.SetToDestroy ();
        ReorderToasts ();
        if ( !ShowingToasts ) {
            EventManager.AddEvent ( new UIAnimationEndedEvent () );
        }
    }

    public void ToastAction () {
        if ( toastQueue.Count > 0 ) {
            if ( Mathf.Abs ( toastQueue[0].TargetYPos - toastQueue[0].transform.position.y ) < ( 3 ) ) {
                ToastAction ( toastQueue[0] );
            }
        }
    }

    /// <summary>
    /// performs an action as if choosing the option
    /// </summary>
    /// <param name="_toastPanel"></param>
    public void ToastAction ( ToastPanelBase _toastPanel ) {
        _toastPanel.Action ();
        ReorderToasts ();
    }

    /// <summary>
    /// all toasts will move to the proper queue position
    /// </summary>
    public void ReorderToasts(){
        // Clears any pending key release so no action fires straight after a reorder.
        queueAction = false;
        int _maxVisible = 1;
        int _visibleToasts = Mathf.Min ( _maxVisible, toastQueue.Count );
        float totalVisibleHeight = 0;
        for ( int i = 0; i < _visibleToasts; i++ ) {
            totalVisibleHeight += toastQueue[i].Height;
        }
        totalVisibleHeight += _visibleToasts - 1; // add 1 to seperate the visible toasts from each other
        float _yHeight = 0;
        for ( int i = 0; i < toastQueue.Count; i++ ) {
            if ( i < _visibleToasts ) {
                // Example with one visible toast of height 4: totalVisibleHeight is 4 + 0, so the
                // target is 20 - (10 - 2) - 4 - 0 = 8.
                toastQueue[i].SetTarget ( 20 - ( 10 - ( totalVisibleHeight / 2 ) ) - toastQueue[i].Height - _yHeight );
                _yHeight += toastQueue[i].Height + 1;
            }
            else {
                toastQueue[i].SetTarget ( -20 );
            }
        }
        // A front toast attached to an info panel is instead placed from that panel's target and
        // height, and moved to z -12.
        if ( _visibleToasts > 0 && toastQueue[0].InfoPanel != null ) {
            toastQueue[0].SetTarget ( toastQueue[0].InfoPanel.TargetYPos + toastQueue[0].InfoPanel.Height - 1.5f );
            toastQueue[0].transform.position = new Vector3 ( toastQueue[0].transform.position.x, toastQueue[0].transform.position.y, -12f );
        }
        if ( toastQueue.Count > 0 ) {
            if ( !fadeExists ) {
                fadeExists = true;
                // Created once when the queue becomes non-empty: tinted to 0.3 alpha, given a
                // BoxCollider and placed at z -9.
                fadeCover = SpriteLoader.GetSpriteLoader().CreateSprite("textures/Fog",20,20,40,20);
                fadeCover.SetColor (new Color ( 1, 1, 1, 0.3f ), 0 );
                fadeCover.gameObject.AddComponent ( typeof ( BoxCollider ) );
                fadeCover.transform.position = new Vector3 ( -6, 0, -9 );
            }
        } else if ( fadeExists ) {
            fadeExists = false;
            fadeCover.Destroy ();
        }

		// Raised on every reorder, with the second argument drawn between 0.3 and 0.4.
		EventManager.AddEvent(new AudioPaperShuffleEvent(0, UnityEngine.Random.Range(0.3f,0.4f)));
    }
}
public class ToastComparer : IComparer<ToastPanelBase> {

    public int Compare ( ToastPanelBase x, ToastPanelBase y ) {
        // A null argument fails the is test and throws ArgumentException.
        if ( !( x is ToastPanelBase ) )
            throw new ArgumentException ( "Object is not of type ToastPanelBase." );
        if ( !( y is ToastPanelBase ) )
            throw new ArgumentException ( "Object is not of type ToastPanelBase." );
        return x.SortingBais - y.SortingBais;
    }
}
