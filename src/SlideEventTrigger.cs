/*
 * Turns horizontal drags on a UI element into left and right callbacks, and turns clicks into a
 * click callback. The handlers take BaseEventData so they can be bound as event-trigger entries.
 * setMoveAction supplies all three callbacks. SetDrag calls the left and right callbacks directly,
 * so they need to be set before a drag starts.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class SlideEventTrigger : MonoBehaviour {

    System.Action BtnLeft;
    System.Action BtnRight;
    System.Action BtnClick;
    private float LastMousePositionX;
    
    public void setMoveAction(System.Action btnleft, System.Action btnright,System.Action btnclick)
    {
        BtnLeft = btnleft;
        BtnRight = btnright;
        BtnClick = btnclick;
    }


    /// <summary>
    /// On iPhone the start point is recorded only for a single-finger touch. On other platforms the
    /// mouse position is used.
    /// </summary>
    public void SetBeginDrag(BaseEventData baseEventData)
    {
        if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount==1)
            {
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        {
            LastMousePositionX = Input.mousePosition.x;
        }

    }
    /// <summary>
    /// Each drag event measures x movement since the previous event and then stores the current x.
    /// For example, a move from 300 to 420 is +120, which calls BtnLeft (rightward movement calls
    /// BtnLeft). A move of -100 or less calls BtnRight. Because the reference point updates on
    /// every event, a slow drag that moves under 100 per event never fires.
    /// </summary>
    public void SetDrag(BaseEventData baseEventData)
    {
       
        float DisMouseX=0;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (Input.touchCount == 1)
            {
                DisMouseX = Input.GetTouch(0).position.x - LastMousePositionX;
                if (DisMouseX>= 100)
                {
                    BtnLeft();
                }
                else if(DisMouseX<=-100)
                {
                    BtnRight();
                }
                LastMousePositionX = Input.GetTouch(0).position.x;
            }
        }
        else
        { 
            DisMouseX = Input.mousePosition.x- LastMousePositionX;
            if (DisMouseX >= 100)
            {
                BtnLeft();
            }
            else if (DisMouseX <= -100)
            {
                BtnRight();
            }
            LastMousePositionX = Input.mousePosition.x;
        }

    }

    public void PointClick(BaseEventData baseEventData)
    {
        if (BtnClick != null)
        {
            BtnClick();
        }
    }
}
