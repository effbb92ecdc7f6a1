/*
 * Shows a notice panel once per application run. The static flag lets only the first instance
 * live; later instances destroy themselves in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NoticePanel : MonoBehaviour {

    

    private Image image_Panel;
    private Text[] text_Notices;

    private static bool isFirst = true;//是否第一次创建

    void Start () {


        if (isFirst)
        {
            image_Panel = GetComponent<Image>();
            text_Notices = GetComponentsInChildren<Text>();

            StartCoroutine(fade());

            isFirst = false;
        }
        else
        {
            Destroy(this.transform.gameObject);
        }


        

    }

    IEnumerator fade()
    {
        yield return new WaitForSeconds(3);

        // After three seconds, the black panel and white texts fade together, losing 3 of 255
        // alpha each frame. That takes 85 frames, from 255 down to 3, and then the object is
        // destroyed.
        int alpha = 255;
        Color col = new Color(0, 0, 0, alpha / 255f);



        Color colText = new Color(1, 1, 1, alpha / 255f);

        while (alpha > 0)
        {
            col.a = alpha / 255f;
            image_Panel.color = col;

            foreach (Text te in text_Notices)
            {
                colText.a = alpha / 255f;
                te.color = colText;
            }


            yield return new WaitForEndOfFrame();

            alpha -= 3;


        }

        Destroy(this.transform.gameObject);

    }

 
}
