/*
 * Scene singleton for a two-button dialog kept in child 0, hidden in Start and shown by
 * ShowMassage. Each call sets the text. Per button, it either hides the button when its name is
 * null, or relabels it and binds the given callback.
 */
using UnityEngine;
using UnityEngine.UI;


public class Panel_MassageBox : MonoBehaviour {

    public static Panel_MassageBox Instance;

    [SerializeField]
    private Text text_Notic;

    [SerializeField]
    private Button button_Play;  
    [SerializeField]
    private Button button_Exit;


    private void Awake()
    {
        Instance = this;
       
    }


    private void Start()
    {
        transform.GetChild(0).gameObject.SetActive(false);
       
    }

    public void ShowMassage(string noticMsg, string btnName1, OnBtnDown btnDownEvent1, string btnName2, OnBtnDown btnDownEvent2)
    {
        transform.GetChild(0).gameObject.SetActive(true);

        text_Notic.text = noticMsg;

        if (btnName1 != null)
        {           
            button_Play.gameObject.SetActive(true);

            button_Play.GetComponentInChildren<Text>().text = btnName1;

            // Drops listeners added by earlier calls, so one click fires only the newest callback.
            button_Play.onClick.RemoveAllListeners();

            // A non-null button name needs a non-null callback, since the click invokes it
            // directly.
            button_Play.onClick.AddListener(delegate () { btnDownEvent1(); });
        }
        else
        {
            button_Play.gameObject.SetActive(false);
        }

        if (btnName2 != null)
        {
            button_Exit.gameObject.SetActive(true);

            button_Exit.GetComponentInChildren<Text>().text = btnName2;

            button_Exit.onClick.RemoveAllListeners();

            button_Exit.onClick.AddListener(delegate () { btnDownEvent2(); });
        }
        else
        {
            button_Exit.gameObject.SetActive(false);
        }
      
     
    }


    public void HideMassage()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }


    /// <summary>
    /// Parameterless callback type for the dialog buttons.
    /// </summary>
    public delegate void OnBtnDown();//定义事件委托 


}
