/*
 * Draws a full-screen store window that offers four coin packs and switches on a string state:
 * "store", "wait", "success" or "error". Picking a pack sets "wait" and sends a numbered message
 * to the StoreHandler object, while SetStoreState lets the state be set from outside and
 * BuyedCoins adds coins to profile.money. Each state draws its own text and buttons, and leaving
 * plays a button sound before the farm or save menu is shown.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoreMenu : MonoBehaviour {
	
	private GameObject prof;
	private profile properties;
	
	private bool b_gui = true;
	/// <summary>
	/// Layout size in GUI units; with screen scaling on it takes the global modded size, matching
	/// the ScaleAroundPivot call in OnGUI.
	/// </summary>
	private int i_width;
	private int i_height;
	
	public GameObject go_farmMenu;
	public GameObject go_saveMenu;
	
	public GUISkin skin;
	public Texture t_headerHiRes;
	public Texture t_headerIconHiRes;
	
	private string s_state;
	private GameObject go_storeHandler;
	
	/// <summary>
	/// Matched by index to the four buttons, so button i shows s_golds[i] and s_prices[i] and buys
	/// product i+1.
	/// </summary>
	private string[] s_golds = new string[]{"1 500", "5 000", "10 000", "25 000"};
	private string[] s_prices = new string[]{"0.99", "2.99", "4.99", "9.99"};
	
	public void Start(){
		prof = GameObject.Find("profile");
		properties = (profile)prof.GetComponent(typeof(profile));
		
		go_storeHandler = GameObject.Find("StoreHandler");
		
		i_width = Screen.width;
		i_height = Screen.height;
		
		if(@global.b_screenScaleMod){
			i_width = @global.i_modWidth;
			i_height = @global.i_modHeight;
		}
	}
	
	public void OnEnable(){
		// Resets to the list each time the menu is enabled, so a past result is not shown again.
		s_state = "store";
	}
	
    public void OnGUI(){
        if(b_gui){
        	if(@global.b_screenScaleMod)
				GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale, @global.f_screenScale), new Vector2(0,0));
        	
        	GUI.skin = skin;
			GUI.Window(10, new Rect(0, 0, i_width, i_height), WindowFunction, "", "windowEmpty");
			GUI.BringWindowToFront(10);
        }
	}
	
	public void SetStoreState(string as_state){
		s_state = as_state;
	}
	
	public void BuyedCoins(int ai_amount){
		profile.money += ai_amount;
	}
	
	public void WindowFunction(int windowID) {
		// Centres a 550x710 group; a width of 1080 gives x = 1080/2 - 275 = 265.
		GUI.BeginGroup(new Rect (i_width/2-275, i_height/2-340, 550, 710));
			GUI.Box(new Rect(0, 185, 550, 450), "", "boxGreen");
			
			//header
			Graphics.DrawTexture(new Rect(50, 32, 450, 225), t_headerHiRes);
			Graphics.DrawTexture(new Rect(166, 0, 218, 202), t_headerIconHiRes);
			GUI.Label(new Rect(0, 185, 550, 65), dictionary.GetWord("StoreTitle", profile.language, 2));
			
			if(s_state == "store"){
				for(int i = 0; i < 4; i++){
					if(GUI.Button(new Rect(40, 255+i*70, 470, 70), "", "buttonNull"))
						BuyProduct(i+1);
					
					GUI.Label(new Rect(80, 265+i*70, 160, 50), s_golds[i], "label40YellowRight");
					
					GUI.Box(new Rect(250, 258+i*70, 60, 60), "", "goldIcon");
					
					GUI.Label(new Rect(330, 265+i*70, 160, 50), "$"+s_prices[i], "label40YellowLeft");
				}

				//atrÃ¡s
				if(GUI.Button(new Rect(40, 535, 470, 70), dictionary.GetWord("M_Back", profile.language, 2), "buttonEmpty"))
            		StartCoroutine(BtnBack());
			}
			else if(s_state == "wait")
				GUI.Label(new Rect(75, 200, 400, 400), dictionary.GetWord("StoreWait", profile.language, 2), "label40YellowCenter");
			else if(s_state == "success"){
				GUI.Label(new Rect(75, 200, 400, 400), dictionary.GetWord("StoreSuccess", profile.language, 2), "label40YellowCenter");
				
				//Continuar
				if(GUI.Button(new Rect(40, 535, 470, 70), dictionary.GetWord("M_Continue", profile.language, 2), "buttonEmpty"))
            		StartCoroutine(BtnSavePanel());
			}
			else if(s_state == "error"){
				GUI.Label(new Rect(75, 200, 400, 400), dictionary.GetWord("StoreError", profile.language, 2), "label40YellowCenter");
				
				//atrÃ¡s
				if(GUI.Button(new Rect(40, 535, 470, 70), dictionary.GetWord("M_Back", profile.language, 2), "buttonEmpty"))
            		s_state = "store";
			}
        GUI.EndGroup();
        
        // Invisible full-screen button acting as a tap anywhere, doing what the current state's
        // button does; in "wait" it does nothing.
        if(GUI.Button(new Rect(0, 0, i_width, i_height), "", "buttonEmpty")){
        	if(s_state == "store")
        		StartCoroutine(BtnBack());
        	else if(s_state == "success")
        		StartCoroutine(BtnSavePanel());
        	else if(s_state == "error")
        		s_state = "store";
		}
	}
	
	public void BuyProduct(int ai_product){
		s_state = "wait";
		
		// Formats the number to two digits, so product 1 sends "BtnBuyProduct01".
		go_storeHandler.SendMessage("BtnBuyProduct"+ai_product.ToString("00"));
	}
	
	public IEnumerator BtnBack(){
		float f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		// Waits the clip length so the button sound finishes before the menu switches.
		yield return new WaitForSeconds(f_length);
		
		go_farmMenu.SetActive(true);
		// Deactivated last, because disabling this object stops its coroutines.
		gameObject.SetActive(false);
	}
	
	public IEnumerator BtnSavePanel(){
		float f_length = profile.PlayAudioClip("Button", transform.position, profile.f_soundVolume);
		yield return new WaitForSeconds(f_length);
		
		go_saveMenu.SetActive(true);
		// Tells the save menu to hide its back button when it is opened from here.
		go_saveMenu.SendMessage("DisableBackBtn");
		gameObject.SetActive(false);
	}
}
