/*
 * Static registry mapping names to MyJoystick instances, so controllers read stick values by name
 * without holding a reference. Entries stay until removed, across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class JoystickManager : MonoBehaviour {

    private static Dictionary<string,MyJoystick> dic_Joystick = new Dictionary<string, MyJoystick>();


    /// <summary>
    /// 登记 摇杆
    /// </summary>
    public static void RegistJoystick(string name,MyJoystick myJoint)//登记 摇杆   名字 摇杆
    {
        // A duplicate name is rejected with an error, and the first joystick stays registered.
        if (!dic_Joystick.ContainsKey(name))
        {
            dic_Joystick.Add(name,myJoint);
        }else
        {
            Debug.LogError("登记摇杆出错，换个名字");
        }
        
    }


    /// <summary>
    /// 除名
    /// </summary>
    public static void RemoveJoystick(string name)//除名
    {
        // Removes by name only, so destroying a rejected duplicate also removes the registered
        // joystick.
        if (dic_Joystick.ContainsKey(name))
        {
            dic_Joystick.Remove(name);
        }
    }


    /// <summary>
    /// 获取向量值
    /// </summary>
    public static Vector2 GetJointValue(string jointName)//获取向量值
    {
        if (dic_Joystick.ContainsKey(jointName))
        {
            return dic_Joystick[jointName].GetJointValue();
        }

        Debug.LogError("没有名为"+jointName+"的摇杆");

        return new Vector2(0,0);
    }

    
    //读取随机的摇杆信息

    public static Vector2 GetJointValue()//获取向量值 返回随机的摇杆值
    {
        if (dic_Joystick.Count > 0)//如果有摇杆
        {
            // Returns on the first pass, so the result comes from the first joystick in dictionary
            // enumeration order.
            foreach(string key in dic_Joystick.Keys)
            {
                return dic_Joystick[key].GetJointValue();
            }
        }
        else
        {
            Debug.LogError("没有摇杆");
        }


        return new Vector2(0, 0);
    }
}
