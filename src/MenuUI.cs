/*
 * Main-menu controller that keeps gold, lives and a regeneration timestamp in PlayerPrefs. Each
 * game start spends one life, and updateLife adds one per 600 seconds, capped at iniLife. OnClick
 * routes buttons by object name and treats any unknown name as a store purchase. With no lives
 * left, the purchase panel opens instead of the game.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuUI : MonoBehaviour {
	public string gameScene=string.Empty;

	public static int iniLife = 5;
	
	private Text gold;

	private GameObject store;

    private static Dictionary<string, int> dic_gold;

    private int buyIdx = 0;
	
	public Text textLife;
	
	public GameObject lifeBuy;

    public Text LifeTip;
    
    public bool isScrollStore = false;

	private string can;

	void Start()
	{
		// Needs children named gold and storePanel. updateLife runs before the labels are filled,
		// so they show regenerated lives.
		gold = transform.Find ("gold").GetComponent<Text> ();
		store = transform.Find ("storePanel").gameObject;
		updateLife ();
		textLife.text = getLife ().ToString ();
		gold.text = getGold ().ToString ();
	}
	public void OnClick(GameObject sender)
	{
		switch(sender.name)
		{
		case "store":
			
			onStore();
			break;
		case "start":
            onStart();
			break;
		case "Exit":         
            store.SetActive (false);
			break;
		
		case "sound":
			onSound();
			break;
		default:			
			onBuy( );
			break;
		}
	}
	
	public void onBuy ()
	{
        
		String str = null;
		
		String parentName = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.transform.parent.gameObject.name;

		// Joins the parent name's characters from '0' to ':' in order. A parent named pack3 gives
		// 3, which buys 240 gold; a name with none gives index 0 and 0 gold.
		foreach (char c in parentName)
		{
			if(c>='0'&&c<=':'){
				str += c;
			}
		}
        if (str==null)
        {
            buyIdx = 0;
        }else
        {
            buyIdx = int.Parse(str);
        }
        
		Debug.Log ("~~~~~~~buy:"+buyIdx);
        doBuySuc();
    }

    void doBuySuc()
    {
        int[] pay = {0,10,110,240,520,840,1200,1600,2550,3600};
        long i = (PlayerPrefs.GetInt("gold",0)+pay[buyIdx]);
        
        PlayerPrefs.SetInt("gold",(int)i);

        gold.text = i.ToString();
        Debug.Log("~~~~~~~suc");
    }
	
	public void onStore()
	{        
		store.SetActive (true);
	}
	
	public void onCloseStore()
	{		
		store.SetActive (false);
	}
	
	public  void onStart()
	{
		
		int life=getLife();
		if(life>0){
			if(life==MenuUI.iniLife){
				// Stamps the time only when leaving full lives, so regeneration counts from the
				// first spent life; with 5 lives this stamps now and saves 4.
				PlayerPrefs.SetString("time",getCurTime().ToString());
			}
			
			PlayerPrefs.SetInt("life",life-=1);
			Application.LoadLevel(this.gameScene);

		}else{

			lifeBuy.SetActive(true);

		}
		
	}
	
	public  static int  getGold(){
		return PlayerPrefs.GetInt ("gold",0);
	}
	
	
	public static int getLife(){
		return PlayerPrefs.GetInt ("life",MenuUI.iniLife);
	}
	
	
	public static void setGold(int i){
		PlayerPrefs.SetInt ("gold",i);
	}
	
	
	public static void setLife(int i){
		PlayerPrefs.SetInt ("life", i);
	}
	
	public  void onLifeYes(){
		int gold = PlayerPrefs.GetInt ("gold",0);
		if(gold>=100){
			gold-=100;
			this.gold.text=gold.ToString();
			setGold(gold);
			// No cap here, so lives can exceed iniLife; updateLife then returns early.
			setLife(5+getLife());
			this.textLife.text=getLife().ToString();
		}else{
			lifeBuy.SetActive(false);
			store.SetActive(true);
		}
		
	}
    
	public  void onLifeNo(){

		lifeBuy.SetActive (false);
	}
	
	public  void onSound(){
		String sound;
		if(AudioListener.pause){
			AudioListener.pause=false;						
			sound="soundon";
		}else{
			AudioListener.pause=true;			
			sound="soundoff";
		}
		
		Image image = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Image> ();
		
		// Needs sprites named soundon and soundoff under a Resources folder. The clicked button is
		// taken as the selected UI object.
		image.sprite = Resources.Load (sound, typeof(Sprite)) as Sprite;
		
	}
	
	private void updateLife(){
		
		if(getLife()>=MenuUI.iniLife){return;}
		
		int interval =600;

		long curTime = getCurTime();
		
		Debug.Log("time:"+curTime);

		long ct=curTime-long.Parse(PlayerPrefs.GetString("time","0"));

		// With 2 lives and 1300 seconds elapsed, this gives 2 + 1300/600 = 4. A missing time key
		// counts from zero, so lives refill to the cap.
		long life=getLife()+ct/interval;

		life=life>MenuUI.iniLife?MenuUI.iniLife:life;

		// Nothing is saved until more than 600 seconds have passed; saving moves the reference
		// time to now.
		if(ct>interval){
			setLife((int)life);
			PlayerPrefs.SetString("time",curTime.ToString());
		}
		
		
	}
	
	private long getCurTime(){		
		DateTime now= DateTime.Now;
		DateTime start = new DateTime(1970, 1, 1,0,0,0,now.Kind);
		return Convert.ToInt64((now-start).TotalSeconds);		
	}
}
