/*
 * On-screen stick that registers under joystickName and turns its drag offset into joystickValue,
 * each axis between -1 and 1 with total length at most 1. Drag clamps each axis to movementRange,
 * then LimitPosition pulls the point onto a circle of that radius around m_StartPos, and
 * UpdateVirtualAxes divides the offset by movementRange. With isAutioHide set, the parent's
 * Panel_Joystick (added if missing) places the stick at the touch, forwards drags and hides it.
 * Otherwise the stick's own drag handlers do the work.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class MyJoystick : MonoBehaviour,IDragHandler ,IEndDragHandler{
    public string joystickName;//摇杆名称

    public AxisOption axisOption;//摇杆方向选项

    /// <summary>
    /// Radius, in the same units as eventData.position and transform.position.
    /// </summary>
    public int movementRange = 200;//摇杆可活动范围

  
  

    private Image thisImage;

    private Vector2 joystickValue = new Vector2(0,0);//摇杆方向值

    private Vector3 m_StartPos;//初始位置

    private bool m_UseX;//使用X轴方向
    private bool m_UseY;

    public bool isAutioHide = true;//自动隐藏


    void Start () {

        // Needs an Image on the same object. ShowJoint and HideJoint toggle only that Image, so a
        // hidden stick stays registered and readable.
        thisImage = transform.GetComponent<Image>();

       
        // axisOption is read only here, so later changes have no effect; a disabled axis keeps its
        // zero value.
        SetUseAxes();

        JoystickManager.RegistJoystick(joystickName, this);//登记自己
        // In auto-hide mode, Panel_Joystick replaces this start point on every pointer-down.
        m_StartPos = transform.position;//记录自己的初始位置

        if (isAutioHide)
        {
            Panel_Joystick panel = transform.parent.GetComponent<Panel_Joystick>();

            if (panel == null)
            {
                transform.parent.gameObject.AddComponent<Panel_Joystick>();
            }

            HideJoint();
        }

    }

    /// <summary>
    /// 根据方向刷新 摇杆
    /// </summary>
    private void SetUseAxes()//根据方向刷新 摇杆
    {

        switch (axisOption)
        {
            case AxisOption.Both:
                m_UseX = m_UseY = true;
                break;
            case AxisOption.OnlyHorizontal:
                m_UseX = true;
                m_UseY = false;
                break;
            case AxisOption.OnlyVertical:
                m_UseX = false;
                m_UseY = true;
                break;
        }
    }


    /// <summary>
    /// 获取摇杆方向向量
    /// </summary>
    public Vector2 GetJointValue()
    {
        
        return joystickValue;
    }


    /// <summary>
    /// 设置摇杆初始位置
    /// </summary>
    public void SetStartPosition(Vector3 v3)//设置摇杆初始位置
    {
        m_StartPos = v3;
    }

    /// <summary>
    /// 刷新摇杆方向向量
    /// </summary>
    private void UpdateVirtualAxes(Vector3 value)//刷新摇杆方向向量
    {
        var delta = (m_StartPos - value);
        // Both axes are negated, so they come out with the drag's signs. Dragging 100 px right on
        // a range of 200 gives x = 0.5.
        delta.x = -delta.x;
        delta.y = -delta.y;
        delta /= movementRange;
        if (m_UseX)
        {
            joystickValue.x = delta.x;
        }

        if (m_UseY)
        {
            joystickValue.y = delta.y;
        }
    }


    public void ShowJoint()//显示摇杆 
    {
        thisImage.enabled = true;
    }

    public void HideJoint()//隐藏摇杆 
    {
        thisImage.enabled = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!isAutioHide)
        {
            Drag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isAutioHide)
        {
            EndDrag(eventData);
        }
    }

    public void Drag(PointerEventData eventData)
    {

        Vector3 newPos = Vector3.zero;

        if (m_UseX)
        {
            // Truncates to whole units before clamping, so 150.7 becomes 150.
            int delta = (int)(eventData.position.x - m_StartPos.x);
            delta = Mathf.Clamp(delta, -movementRange, movementRange);
            newPos.x = delta;

        }

        if (m_UseY)
        {


            int delta = (int)(eventData.position.y - m_StartPos.y);
            delta = Mathf.Clamp(delta, -movementRange, movementRange);
            newPos.y = delta;
        }

        Vector3 newPositon = new Vector3(m_StartPos.x + newPos.x, m_StartPos.y + newPos.y, m_StartPos.z + newPos.z);

        // With range 200, a drag of (200, 200) passes the axis clamp but lies 282.8 away. It is
        // pulled to (141.4, 141.4), and the value becomes about (0.707, 0.707).
        newPositon = LimitPosition(newPositon);

        transform.position = newPositon;

        UpdateVirtualAxes(transform.position);//刷新摇杆方向值
    }
       

    public void EndDrag(PointerEventData eventData)
    {
        transform.position = m_StartPos;
        // Resets both used axes to zero.
        UpdateVirtualAxes(m_StartPos);//刷新摇杆方向值
    }

    
    private Vector3 LimitPosition(Vector3 currentPosition)
    {
        if(Vector3.Distance(currentPosition, m_StartPos) > movementRange)
        {
            Vector3 dir = (currentPosition - m_StartPos).normalized;

            return dir * movementRange + m_StartPos;
        }
        else
        {
            return currentPosition;
        }

    }

    void OnDestroy()
    {
        JoystickManager.RemoveJoystick(joystickName);
    }
}
