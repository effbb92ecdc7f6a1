/*
 * Selects which axes a MyJoystick writes into its output value.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;


[Serializable]
public enum AxisOption
{
    Both,//水平垂直
    OnlyHorizontal,//只有水平
    OnlyVertical//只有垂直
}
