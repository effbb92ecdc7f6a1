/*
 * Escape must be pressed twice within one second to leave. The first press starts a countdown and
 * shows a hint for one second. A second press before the countdown runs out either quits or
 * returns to the menu scene, depending on quit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Panel_Menu_Notic : MonoBehaviour
{


    [SerializeField]
    private Text text_Exit;

    private bool isPress = false;//是否第一次按下退出键

    private float currentTime = 0;

    private float waitTime = 1f;//等待时间

	public bool quit = false;


    void Start()
    {
        text_Exit.text = "再次按下退出";
        text_Exit.gameObject.SetActive(false);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPress)
            {
                if (currentTime > 0)//在等待时间内
                {
                    OnExit();
                }
            }
            else
            {
                isPress = true;

                currentTime = waitTime;

                ShowExitNotic();
            }
        }


        if (isPress)//如果是第一次按下退出
        {
            // A press at 0 s and another at 0.7 s finds 0.3 s left and exits; at 1.2 s the flag is
            // already cleared, so it counts as a first press.
            currentTime -= Time.deltaTime;

            if (currentTime < 0)
            {
                isPress = false;
            }
        }





    }

    private void OnExit()
    {
		if (quit) {
			Application.Quit ();
		} else {

			GameManager.Instance.OnExit ();

		}
    }




    public void ShowExitNotic()
    {
        
        
        text_Exit.gameObject.SetActive(true);
        StartCoroutine(HideIt());
    }

    IEnumerator HideIt()
    {
        yield return new WaitForSeconds(1);
        text_Exit.gameObject.SetActive(false);
    }
}
