/*
 * An on-screen button that reports whether it is currently held. It registers under its name with
 * ButtonInputMgr in Start and removes that name in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class ButtonInput : MonoBehaviour, IPointerDownHandler,IPointerUpHandler {
    
    public string name;//名称

    private bool isPutDown = false;

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        isPutDown = true;
      
    }

    // Use this for initialization
    void Start () {
        ButtonInputMgr.RegistButton(name, this);
    }


    void OnEnable()
    {
        // Clears a press that was interrupted by disabling, so it does not read as held
        // afterwards.
        isPutDown = false;//开始 将按钮的信息强行变为false
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        isPutDown = false;
    }

    public bool IsPutDown()
    {
        return isPutDown;
    }

    void OnDestroy()
    {
        ButtonInputMgr.RemoveButton(name);
    }

}
