/*
 * Static name-to-button registry that lets any script poll a ButtonInput by name. Being static, it
 * outlives scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
public class ButtonInputMgr : MonoBehaviour {
    private static Dictionary<string,ButtonInput> dic_BtnInput = new Dictionary<string, ButtonInput>();

    public static void RegistButton(string btnName,ButtonInput btn)//名字 虚拟按钮
    {
        if(btnName == null || btnName == string.Empty)
        {
            Debug.LogError("按钮名称不能为空");
            return;
        }

        // A second button with a taken name is ignored, yet that button's OnDestroy still removes
        // the first button's entry.
        if (!dic_BtnInput.ContainsKey(btnName))
        {
            dic_BtnInput.Add(btnName,btn);
        }
    }

    public static bool GetButtonDown(string btnName)//按钮是否按下  名字
    {
        
        if (dic_BtnInput.ContainsKey(btnName))//存在按钮信息
        {
            ButtonInput btnInput = null;
            dic_BtnInput.TryGetValue(btnName,out btnInput);
            // Unity's null check also catches a destroyed button still in the dictionary, which
            // then counts as missing; every miss logs an error.
            if(btnInput !=null)
            {
                return btnInput.IsPutDown();
            }
            
        }

        Debug.LogError("没有对应名称的按钮");
        return false;//没有这个名字的按钮
    }

    public static void RemoveButton(string name)//删除按钮
    {
        if (dic_BtnInput.ContainsKey(name))//存在按钮信息
        {
            dic_BtnInput.Remove(name);
        }
    }
}
