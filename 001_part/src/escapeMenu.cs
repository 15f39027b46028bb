/*
 * Draws a bottom-left Menu or Back button that also answers the Escape key. Both routes go through
 * BtnEsc: with a parent set, it swaps visibility between this object and the parent; otherwise it
 * shows every child menu and toggles itself. A Menu button ignores key and click while
 * @global.b_panelOpen is set, which escapeMenuActivate raises when its object is disabled.
 */
using UnityEngine;

public class escapeMenu : MonoBehaviour 
{
	public bool b_keyScan=true;
	public GameObject go_parent;
	public GameObject[] go_childMenu;
	public EscType e_escType=EscType.None;
	public GUISkin skin;
	
	private string s_menuLabel;
	private int i_width;
	private int i_height;
	
	void Start () 
	{
		// Uses the modded resolution when screen scale mod is on, matching the scaling applied in
		// OnGUI.
		i_width=Screen.width;
		i_height=Screen.height;
		if(@global.b_screenScaleMod)
		{
			i_width=@global.i_modWidth;
			i_height=@global.i_modHeight;
		}
		
		switch(e_escType)
		{
			// EscType.None leaves the label unset, and OnGUI draws nothing for it.
			case EscType.Menu: s_menuLabel=dictionary.GetWord("M_MenuBtn",profile.language,2);break;
			case EscType.Back: s_menuLabel=dictionary.GetWord("M_Back",profile.language,2);break;
		}
	} // Start
	
	void Update () 
	{
		if((Input.GetKeyDown("escape"))&&(b_keyScan))
		{
			// J'Echappe uniquement si le besoin n'est par d'ouvrir le panel
			if(e_escType==EscType.Menu)
			 if(@global.b_panelOpen) return;
			
		 	BtnEsc();	
		}
	} // Update
	
	void OnGUI()
	{
		// Nothing is drawn without a skin or once profile.b_final is set.
		if((skin!=null)&&(profile.b_final==false))
		{
			if(@global.b_screenScaleMod)
				GUIUtility.ScaleAroundPivot(new Vector2(@global.f_screenScale,@global.f_screenScale),new Vector2(0,0));
			
			GUI.skin=skin;
		
			// Screens taller than 640 pixels get 80-pixel-high buttons, others 70; either way the
			// group sits 7 pixels from the bottom.
			if(i_height>640)
			{
				switch(e_escType)
				{
					case EscType.Menu:
					
						GUI.BeginGroup(new Rect(7,i_height-(87),130,100));
					
						GUI.Box(new Rect(0,0,130,80),string.Empty,"boxRedLite02");
						if(GUI.Button(new Rect(0,0,130,80),s_menuLabel,"label40YellowCenter"))
							if(!@global.b_panelOpen) BtnEsc();
					
						GUI.EndGroup();
					break;
					case EscType.Back:
					
						GUI.BeginGroup(new Rect(7,i_height-(87),150,100));
					
						GUI.Box(new Rect(0,0,150,80),string.Empty,"boxRedLite02");
						if(GUI.Button(new Rect(0,0,150,80),s_menuLabel,"label40YellowCenter"))
							BtnEsc();
					
						GUI.EndGroup();
					break;
				}
			}
			else
			{
				switch(e_escType)
				{
					case EscType.Menu:
					
						GUI.BeginGroup(new Rect(7,i_height-(77),130,70));
					
						GUI.Box(new Rect(0,0,130,70),string.Empty,"boxRedLite02");
						if(GUI.Button(new Rect(0,0,130,70),s_menuLabel,"label40YellowCenter"))
							if(!@global.b_panelOpen) BtnEsc();
					
						GUI.EndGroup();
					break;
					case EscType.Back:
					
						GUI.BeginGroup(new Rect(7,i_height-(77),150,70));
					
						GUI.Box(new Rect(0,0,150,70),string.Empty,"boxRedLite02");
						if(GUI.Button(new Rect(0,0,150,70),s_menuLabel,"label40YellowCenter"))
							BtnEsc();
					
						GUI.EndGroup();
					break;
				}
			}
		}
	} // OnGUI
	
	public void BtnEsc()
	{
		if(go_parent!=null) 
			QuitMenu();
		else
		{
			foreach(GameObject go in go_childMenu) go.SetActive(true);
			// Toggles on activeInHierarchy, so calling it while the object is active hides it.
			gameObject.SetActive(!gameObject.activeInHierarchy);
		}
	} // BtnEsc
	
	void OnEnable()
	{
		// Re-enables key scanning every time the object is enabled, undoing SetEscape(false).
		b_keyScan=true;
	} // OnEnable
	
	public void QuitMenu()
	{
		gameObject.SetActive(!gameObject.activeInHierarchy);
		go_parent.SetActive(!go_parent.activeInHierarchy);
	} // QuitMenu
	
	public void SetEscape(bool ab_value)
	{
		b_keyScan=ab_value;
	} // SetEscape
} // CLASS
