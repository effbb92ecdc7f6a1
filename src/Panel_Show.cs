/*
 * Displays the score text and the life slider; GameManager passes in the score and PlayerControl's
 * life fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Show : MonoBehaviour {

    [SerializeField]
    private Text text_Score;

    [SerializeField]
    private Slider slider;

    [SerializeField]
    private Button button_Boom;//炸弹按钮


    public void SetScore(int n)//设置分数
    {
       
        text_Score.text = n.ToString();
    }

    public void SetLifeValue(float life)//设置生命值
    {      
       
        slider.value = life;
    }

}
