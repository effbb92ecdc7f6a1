/*
 * Per-scene singleton set in Awake. It keeps the score and forwards score and life fraction to
 * Panel_Show. On game over it shows the score, adds it to saved gold and offers a return to the
 * menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {   

    public static GameManager Instance;

    public Panel_Show panel_Show;

    private int score=0;//玩家分数
    private int aimScore = 50;//目标分数


    private void Awake()
    {
        Instance = this;
    }


    private void Start()
    {
        Time.timeScale = 1;

        panel_Show.SetScore(0);
    }


    public void OnPlay()//开始游戏
    {
        SceneManager.LoadScene("GameScene");
        // LoadScene finishes at the end of the frame, so this still hides the current scene's box.
        Panel_MassageBox.Instance.HideMassage();
       
    }


    public void OnGameOver()//游戏失败
    {
        
        Panel_MassageBox.Instance.ShowMassage("游戏结束，获得金币:"+score, "确定", OnExit,null, null);

        MenuUI.setGold (MenuUI.getGold ()+score);
    }



    public void OnExit()//退出游戏
    {
        SceneManager.LoadScene("MenuScene");
    }

    public void OnAddScore()//+分数
    {
        score += 1;
        panel_Show.SetScore(score);
	}


    public void OnShowLIfeValue(float life)
    {
        
       
        panel_Show.SetLifeValue(life);
    }



}
