/*
 * Touch area for a child MyJoystick in auto-hide mode. It moves the stick's center to each
 * pointer-down, forwards drags to it and hides it on release. With auto-hide off, it ignores all
 * events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class Panel_Joystick : MonoBehaviour ,IPointerDownHandler,IPointerUpHandler,IDragHandler ,IEndDragHandler{

    private MyJoystick myJoystick ;

    // Use this for initialization
    void Start () {
        // Looked up once, so the stick must already be a child at Start.
        myJoystick = GetComponentInChildren<MyJoystick>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (myJoystick.isAutioHide)
        {
            myJoystick.SetStartPosition(eventData.position);

            myJoystick.transform.position = eventData.position;
            
            myJoystick.ShowJoint();
            
        }
    }

    // A tap that never drags gets no end-drag, so the stick is hidden on release too.
    public void OnPointerUp(PointerEventData eventData)
    {
        if (myJoystick.isAutioHide)
        {
            myJoystick.HideJoint();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (myJoystick.isAutioHide)
        {
            myJoystick.Drag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (myJoystick.isAutioHide)
        {
            // EndDrag snaps the stick back and zeroes its value before it is hidden.
            myJoystick.EndDrag(eventData);
            myJoystick.HideJoint();
        }
    }
}
