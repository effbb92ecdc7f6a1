/*
 * Pressing Escape opens the shared message box asking to quit: one button quits and the other
 * closes the box.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitGame : MonoBehaviour {


    void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape) )
        {
            Panel_MassageBox.Instance.ShowMassage("您确定要退出游戏吗？", "确定", () => { Application.Quit(); }, "取消", () => { Panel_MassageBox.Instance.HideMassage(); });
        }

    }

 
}
