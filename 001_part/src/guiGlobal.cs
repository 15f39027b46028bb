/*
 * Static immediate-mode GUI helpers for star ratings, fades, alpha handling and fixed-layout info
 * panels. Init must run before drawing, because it loads the star texture and the shared skin the
 * helpers switch to. Each drawing helper saves GUI.skin, and the colour where it changes it, swaps
 * in the shared skin, draws, then restores the old values.
 */
using UnityEngine;

[System.Serializable]
public class guiGlobal : MonoBehaviour {
	
	[HideInInspector] static public Texture2D t_star,t_clock,t_clockSlice;
	[HideInInspector] static public GUISkin skin;
	
	static public void Init () {		
		t_star=(Texture2D)Resources.Load("Icons/Star_icon");
		t_clock=(Texture2D)Resources.Load("Icons/Clock_icon");
		t_clockSlice=(Texture2D)Resources.Load("Icons/ClockSlice_icon");
		skin=(GUISkin)Resources.Load("GUI/GUISkinGeneral");
	}
	
	/// <summary>
	/// Draws five equal-width stars across ar_size. Stars below ai_level are visible and tinted by
	/// training progress; the rest are transparent. Multiplying level by percent gives a total in
	/// hundreds that GuiStarColor splits per star.
	/// </summary>
	static public void GuiLevelIndicator (Rect ar_size, int ai_level, int ai_trainedPercent) {
		var ls_guicolor=new Color();
		var li_trained=0;
		GUISkin ls_guiskin=null;
		
		li_trained=(ai_level*ai_trainedPercent);
		ls_guicolor=GUI.color;
		ls_guiskin=GUI.skin;
		GUI.skin=skin;	
		
		GUI.color=GuiStarColor(0,ai_level,li_trained);
		GUI.Label(new Rect(ar_size.x,ar_size.y,ar_size.width/5,ar_size.height),t_star,"labelNull");
		GUI.color=GuiStarColor(1,ai_level,li_trained);
		GUI.Label(new Rect(ar_size.x+ar_size.width/5*1,ar_size.y,ar_size.width/5,ar_size.height),t_star,"labelNull");
		GUI.color=GuiStarColor(2,ai_level,li_trained);
		GUI.Label(new Rect(ar_size.x+ar_size.width/5*2,ar_size.y,ar_size.width/5,ar_size.height),t_star,"labelNull");
		GUI.color=GuiStarColor(3,ai_level,li_trained);
		GUI.Label(new Rect(ar_size.x+ar_size.width/5*3,ar_size.y,ar_size.width/5,ar_size.height),t_star,"labelNull");
		GUI.color=GuiStarColor(4,ai_level,li_trained);
		GUI.Label(new Rect(ar_size.x+ar_size.width/5*4,ar_size.y,ar_size.width/5,ar_size.height),t_star,"labelNull");

		GUI.color=ls_guicolor;
		GUI.skin=ls_guiskin;
	}
	
	/// <summary>
	/// Lerps from red toward gold by (ai_trained - ai_idx*100)/100, which Color.Lerp clamps to
	/// 0..1. Example: level 3 at 50 gives 150. Star 0 gets 1.5, so full gold; star 1 gets 0.5,
	/// halfway; star 2 gets -0.5, so red. Stars 3 and 4 get alpha 0.
	/// </summary>
	static public Color GuiStarColor (int ai_idx,int ai_level,int ai_trained) {
		var ls_colorY=new Color();
		var ls_colorO=new Color();
		var ls_colorL=new Color();
		var lf_lerp=0.0f;
		
		ls_colorY=new Color(1.0f,0.0f,0.0f,1.0f);
		ls_colorO=new Color(1.0f,0.8f,0.1f,1.0f);
		lf_lerp=(ai_trained-ai_idx*100)/100.0f;
		ls_colorL=Color.Lerp(ls_colorY,ls_colorO,lf_lerp);
		
		ls_colorL.a=1;
		if (ai_idx>=ai_level)ls_colorL.a=0;
		
		return ls_colorL;
	}
	
	/// <summary>
	/// Draws ai_stars gold stars, each a fifth of the rect width, keeping the caller's current
	/// alpha so they fade with the surrounding GUI. More than five run past the rect; zero or fewer
	/// draw none.
	/// </summary>
	static public void GuiLevelStars (Rect ar_rect, int ai_stars) {
		var ls_guicolor=new Color();
		GUISkin ls_guiskin=null;
		var i=0;
		
		ls_guiskin=GUI.skin;
		GUI.skin=skin;	
		
		ls_guicolor=GUI.color;
		GUI.color=new Color(1.0f,0.8f,0.1f,1.0f);
		var lf_alpha=ls_guicolor.a;
		var lcolor_change=GUI.color;
		GUI.color=lcolor_change=new Color(lcolor_change.r,lcolor_change.g,lcolor_change.b,lf_alpha);
		
		for (i=0;i<ai_stars;i++)
			GUI.Label(new Rect(ar_rect.x+i*ar_rect.width/5,ar_rect.y,ar_rect.width/5,ar_rect.height),t_star,"labelNull");
		GUI.color=ls_guicolor;
		GUI.skin=ls_guiskin;
	}	
	
	/// <summary>
	/// Moves af_alpha toward af_limit by Time.deltaTime/af_time per call and clamps at the limit,
	/// so af_time is the seconds for a 0-to-1 change. Direction 1 raises and -1 lowers. Any other
	/// direction, or an alpha already at or past the limit, is returned unchanged. Call it each
	/// frame and feed the result back in.
	/// </summary>
	static public float Fade (int ai_direction, float af_limit, float af_alpha, float af_time) {		
		var lf_alpha=0.0f;
		lf_alpha=af_alpha;
		if (ai_direction==1 && af_alpha<af_limit){
			lf_alpha=af_alpha+=Time.deltaTime/af_time;
			if (lf_alpha>af_limit)	lf_alpha=af_limit;
		}
		if (ai_direction==-1 && af_alpha>af_limit){
			lf_alpha=af_alpha-=Time.deltaTime/af_time;
			if (lf_alpha<af_limit)	lf_alpha=af_limit;		
		}
		return lf_alpha;
	}
	
	/// <summary>
	/// Returns the alphas in the order background, content, colour. AlphaRestore reads the same
	/// three indices, so pair the two calls around code that changes alpha.
	/// </summary>
	static public float[] AlphaSave () {
		var lf_alpha=new float[3];
		
		lf_alpha[0]=GUI.backgroundColor.a;
		lf_alpha[1]=GUI.contentColor.a;
		lf_alpha[2]=GUI.color.a;
		return lf_alpha;
	}
	
	static public void AlphaRestore (float[] af_alpha) {		
		var a=af_alpha[0];var lcolor_change=GUI.backgroundColor;GUI.backgroundColor=lcolor_change=new Color(lcolor_change.r,lcolor_change.g,lcolor_change.b,a);
		a=af_alpha[1];lcolor_change=GUI.contentColor;GUI.contentColor=lcolor_change=new Color(lcolor_change.r,lcolor_change.g,lcolor_change.b,a);
		a=af_alpha[2];lcolor_change=GUI.color;GUI.color=lcolor_change=new Color(lcolor_change.r,lcolor_change.g,lcolor_change.b,a);		
	}
	
	static public void SetAlpha (float af_alpha) {		
		var a=af_alpha;var lcolor_change=GUI.backgroundColor;GUI.backgroundColor=lcolor_change=new Color(lcolor_change.r,lcolor_change.g,lcolor_change.b,a);
		a=af_alpha;lcolor_change=GUI.contentColor;GUI.contentColor=lcolor_change=new Color(lcolor_change.r,lcolor_change.g,lcolor_change.b,a);
		a=af_alpha;lcolor_change=GUI.color;GUI.color=lcolor_change=new Color(lcolor_change.r,lcolor_change.g,lcolor_change.b,a);
	}
	
	/// <summary>
	/// Positions are fixed pixel offsets relative to ar_rect. The box starts 25 pixels down so the
	/// title label overlaps its top edge. Only ai_datas[0] is read, as the star count.
	/// </summary>
	static public void InfoWindow (Rect ar_rect, string as_label, string as_description, int[] ai_datas) {
		GUISkin ls_guiskin=null;
		ls_guiskin=GUI.skin;
		GUI.skin=skin;	
		
		GUI.BeginGroup(ar_rect);		
			GUI.Box(new Rect(0,25,ar_rect.width,ar_rect.height-25),string.Empty,"boxGreen");
			GUI.Label(new Rect(50,0,200,60),as_label,"label30YellowCenterFrame");
			GuiLevelStars(new Rect(100,60,100,20),ai_datas[0]);
			GUI.Label(new Rect(30,80,240,250),as_description,"label20Yellow");			
		GUI.EndGroup();		
		
		GUI.skin=ls_guiskin;
	}
	
	/// <summary>
	/// Two columns: entries 0 and 1 are headings and 2 and 3 their bodies, so at least four strings
	/// are needed.
	/// </summary>
	static public void InfoWindow2 (Rect ar_rect, string[] as_description) {	
		GUISkin ls_guiskin=null;
		ls_guiskin=GUI.skin;
		GUI.skin=skin;	
		
		GUI.BeginGroup(ar_rect);		
			GUI.Box(new Rect(0,0,ar_rect.width,ar_rect.height),string.Empty,"boxGreen");
			GUI.Label(new Rect(25,20,160,30),as_description[0],"label20YellowCenter");
			GUI.Label(new Rect(200,20,160,30),as_description[1],"label20YellowCenter");					
			GUI.Label(new Rect(20,43,180,180),as_description[2],"label20Yellow");
			GUI.Label(new Rect(205,43,180,180),as_description[3],"label20Yellow");
		GUI.EndGroup();		
		
		GUI.skin=ls_guiskin;
	}
	
	/// <summary>
	/// Entry 0 is the title, 1 and 2 are column headings and 3 and 4 their bodies, so at least five
	/// strings are needed.
	/// </summary>
	static public void InfoWindow3 (Rect ar_rect,string[] as_description) {
		GUISkin ls_guiskin=null;
		ls_guiskin=GUI.skin;
		GUI.skin=skin;	
		
		GUI.BeginGroup(ar_rect);		
			GUI.Box(new Rect(0,25,ar_rect.width,ar_rect.height-25),string.Empty,"boxGreen");
			GUI.Label(new Rect(ar_rect.width/2-100,0,200,60),as_description[0],"label30YellowCenterFrame");
			GUI.Label(new Rect(25,55,160,30),as_description[1],"label20YellowCenter");
			GUI.Label(new Rect(190,55,160,30),as_description[2],"label20YellowCenter");					
			GUI.Label(new Rect(25,78,160,180),as_description[3],"label20Yellow");
			GUI.Label(new Rect(190,78,160,180),as_description[4],"label20Yellow");
		GUI.EndGroup();		
		
		GUI.skin=ls_guiskin;
	}
	
	static public void InfoWindowHorse (Rect ar_rect, string as_label, string as_description, int ai_level, Texture at_icon) {
		GUISkin ls_guiskin=null;
		ls_guiskin=GUI.skin;
		GUI.skin=skin;	
		
		GUI.BeginGroup(ar_rect);		
			GUI.Box(new Rect(0,25,ar_rect.width,ar_rect.height-25),string.Empty,"boxGreen");
			GUI.Label(new Rect(150,0,200,60),as_label,"label30YellowCenterFrame");
			GUI.Label(new Rect(20,45,128,128),at_icon,"labelNull");
			GuiLevelStars(new Rect(34,176,100,20),ai_level);
			GUI.Label(new Rect(140,70,340,160),as_description,"label20Yellow");			
		GUI.EndGroup();		
		
		GUI.skin=ls_guiskin;
	}	
	
	/// <summary>
	/// Entry 0 is the centred title and 1 a caption under the 128-pixel icon. Entries 2 and 3 are
	/// the heading and body on the right, whose widths shrink with ar_rect.width.
	/// </summary>
	static public void InfoWindowHorse2 (Rect ar_rect, string[] as_description, Texture at_icon) {
		GUISkin ls_guiskin=null;
		ls_guiskin=GUI.skin;
		GUI.skin=skin;	
		
		GUI.BeginGroup(ar_rect);		
			GUI.Box(new Rect(0,25,ar_rect.width,ar_rect.height-25),string.Empty,"boxGreen");
			GUI.Label(new Rect(ar_rect.width/2-100,0,200,60),as_description[0],"label30YellowCenterFrame");
			GUI.Label(new Rect(20,55,128,128),at_icon,"labelNull");
			GUI.Label(new Rect(20,180,128,20),as_description[1],"label20YellowCenter");
			GUI.Label(new Rect(145,180,ar_rect.width-170,20),as_description[2],"label20YellowCenter");					
			GUI.Label(new Rect(145,65,ar_rect.width-170,100),as_description[3],"label20Yellow");
		GUI.EndGroup();		
		
		GUI.skin=ls_guiskin;
	}
    public virtual void Main() { }
}
