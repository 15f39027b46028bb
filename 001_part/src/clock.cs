/*
 * Draws an animated clock countdown on the GUI. SetCounter starts it and fades it in. Update
 * swings the pendulum and steps the second hand back every half second. When the count runs out,
 * the Hide coroutine plays an end sound and starts a fade-out, after which Update destroys the
 * object. OnGUI redraws the clock on each GUI pass in one of three layouts chosen by
 * @global.f_screenScale, and shows the tutorial tooltip while the mouse is over it. Nothing moves
 * until SetCounter sets b_run, and all animation also pauses while profile.b_ready is false.
 */
using UnityEngine;
using System.Collections;

public class clock : MonoBehaviour 
{
	public Texture t_body;
	public Texture t_glass;
	public Texture t_pendulum;
	public Texture t_clockHandHour;
	public Texture t_clockHandMinute;
	public Texture t_clockHandSecond;
	public Texture t_counter;
	public GUISkin skin;
	public AudioClip ac_clockEnd;
	
	/// <summary>
	/// Holds the GUI matrix from before each rotation so it can be restored afterward, so every
	/// rotated piece starts from the same unrotated matrix.
	/// </summary>
	private Matrix4x4 tRotation;
	private float f_pendulumAngle;
	private float f_secondAngle;
	/// <summary>
	/// Phase of the pendulum sine; it grows by 3 per second while the clock runs.
	/// </summary>
	private float f_value;
	private float f_deltaTime;
	/// <summary>
	/// Remaining half-second ticks. It is set to -1 after reaching 0 so the end sequence starts
	/// only once.
	/// </summary>
	private int i_counter;
	private float f_guiAlpha;
	/// <summary>
	/// 1 fades in and -1 fades out; 0, the value before SetCounter, leaves the alpha untouched.
	/// </summary>
	private int i_guiFadeDirection;
	private bool b_run;
	private Rect r_rect;
	/// <summary>
	/// True while the mouse is over the clock, so tooltip calls happen only on entering and
	/// leaving.
	/// </summary>
	private bool b_tooltip;
	private string s_tooltip;
	
	// Use this for initialization
	void Start () 
	{
		s_tooltip=dictionary.GetWord("T_Clock",profile.language,2);
	} // Start
	
	// Update is called once per frame
	void Update () 
	{
		if((!b_run)||(!profile.b_ready)) return;
		
		// The pendulum swings between -10 and +10 degrees; with the phase growing 3 per second,
		// one full swing takes 2π/3, about 2.1 seconds.
		f_value=f_value+Time.deltaTime*3;
		
		f_pendulumAngle=10*Mathf.Sin(f_value);
		f_deltaTime=f_deltaTime+Time.deltaTime;
		// Any time past 0.5 is dropped when the accumulator resets.
		if(f_deltaTime>=0.5f)
		{
			f_deltaTime=0;
			
			if(i_counter>0)
			{
				i_counter--;
				// Three degrees per tick: SetCounter(10) gives 20 ticks and a 60 degree hand,
				// which reaches 0 after 10 seconds.
				f_secondAngle=i_counter*3;
			}
			
			// Checked after the decrement, so the tick that reaches 0 starts the end sequence at
			// once.
			if(i_counter==0)
			{
				i_counter=-1;
				StartCoroutine("Hide",true);
			}
		}
		
		// Only true after Hide has switched to fading out and the alpha has reached 0. The tooltip
		// is cleared first so it does not outlive the object.
		if((f_guiAlpha<=0)&&(i_guiFadeDirection==-1))
		{
			if(b_tooltip) mouseCursor.SetTooltip(false,string.Empty);
			Destroy(gameObject);
		}
	} // Update
	
	void OnGUI()
	{
		// Up to scale 1, every size and position is multiplied by the scale. Below 1.2, only the
		// group's vertical position is scaled. Above that, a fixed double-size layout is used.
		if(@global.f_screenScale<=1)
		{
			GUI.skin=skin;
			guiGlobal.SetAlpha(f_guiAlpha);
			
			// Each GUI pass writes the fade result back into f_guiAlpha, moving toward 1 when
			// fading in and toward 0 when fading out.
			if(i_guiFadeDirection==1) 
				f_guiAlpha=guiGlobal.Fade(i_guiFadeDirection,1,f_guiAlpha,1);
			if(i_guiFadeDirection==-1)
				f_guiAlpha=guiGlobal.Fade(i_guiFadeDirection,0,f_guiAlpha,1);
			
			r_rect=new Rect(21*@global.f_screenScale,120*@global.f_screenScale,128*@global.f_screenScale,300*@global.f_screenScale);
			GUI.BeginGroup(r_rect);	
			
			tRotation=GUI.matrix;
			GUI.matrix=tRotation;
			// All rotations share one pivot, scaled with the layout. The pendulum is drawn first
			// so the body covers its top.
			GUIUtility.RotateAroundPivot(f_pendulumAngle,new Vector2(64,78)*@global.f_screenScale);
			GUI.Label(new Rect(48*@global.f_screenScale,0,32*@global.f_screenScale,256*@global.f_screenScale),t_pendulum,"labelNull");
			GUI.matrix=tRotation;
			
			GUI.Label(new Rect(0,32*@global.f_screenScale,128*@global.f_screenScale,128*@global.f_screenScale),t_body,"labelNull");
			
			// The hour and minute hands sit at fixed angles of 30 and 75 degrees; only the second
			// hand follows the countdown.
			GUIUtility.RotateAroundPivot(360f/12f,new Vector2(64,78)*@global.f_screenScale);
			GUI.DrawTexture(new Rect(60*@global.f_screenScale,55*@global.f_screenScale,8*@global.f_screenScale,32*@global.f_screenScale),t_clockHandHour);	
			GUI.matrix=tRotation;
			
			GUIUtility.RotateAroundPivot(75f,new Vector2(64,78)*@global.f_screenScale);
			GUI.DrawTexture(new Rect(60*@global.f_screenScale,25*@global.f_screenScale,8*@global.f_screenScale,64*@global.f_screenScale),t_clockHandMinute);
			GUI.matrix=tRotation;
			
			GUIUtility.RotateAroundPivot(f_secondAngle,new Vector2(64,78)*@global.f_screenScale);
			GUI.DrawTexture(new Rect(60*@global.f_screenScale,28*@global.f_screenScale,8*@global.f_screenScale,64*@global.f_screenScale),t_clockHandSecond);
			GUI.matrix=tRotation;
			
			// The glass is drawn last so it lies over the hands.
			GUI.Label(new Rect(0,33*@global.f_screenScale,128*@global.f_screenScale,128*@global.f_screenScale),t_glass,"labelNull");
			
			GUI.EndGroup();
		}
		else if(@global.f_screenScale<1.2f)
		{
			GUI.skin=skin;
			guiGlobal.SetAlpha(f_guiAlpha);
			
			if(i_guiFadeDirection==1) 
				f_guiAlpha=guiGlobal.Fade(i_guiFadeDirection,1,f_guiAlpha,1);
			if(i_guiFadeDirection==-1)
				f_guiAlpha=guiGlobal.Fade(i_guiFadeDirection,0,f_guiAlpha,1);
			
			r_rect=new Rect(21,120*@global.f_screenScale,128,300);
			GUI.BeginGroup(r_rect);	
			
			tRotation=GUI.matrix;
			GUI.matrix=tRotation;
			GUIUtility.RotateAroundPivot(f_pendulumAngle,new Vector2(64,78));
			GUI.Label(new Rect(48,0,32,256),t_pendulum,"labelNull");
			GUI.matrix=tRotation;
			
			GUI.Label(new Rect(0,32,128,128),t_body,"labelNull");
			
			GUIUtility.RotateAroundPivot(360f/12f,new Vector2(64,78));
			GUI.DrawTexture(new Rect(60,55,8,32),t_clockHandHour);	
			GUI.matrix=tRotation;
			
			GUIUtility.RotateAroundPivot(75f,new Vector2(64,78));
			GUI.DrawTexture(new Rect(60,25,8,64),t_clockHandMinute);
			GUI.matrix=tRotation;
			
			GUIUtility.RotateAroundPivot(f_secondAngle,new Vector2(64,78));
			GUI.DrawTexture(new Rect(60,28,8,64),t_clockHandSecond);
			GUI.matrix=tRotation;
			
			GUI.Label(new Rect(0,33,128,128),t_glass,"labelNull");
			
			GUI.EndGroup();
		}
		else
		{
			GUI.skin=skin;
			guiGlobal.SetAlpha(f_guiAlpha);
			
			if(i_guiFadeDirection==1) 
				f_guiAlpha=guiGlobal.Fade(i_guiFadeDirection,1,f_guiAlpha,1);
			if(i_guiFadeDirection==-1)
				f_guiAlpha=guiGlobal.Fade(i_guiFadeDirection,0,f_guiAlpha,1);
			
			r_rect=new Rect(42,120*@global.f_screenScale,256,600);
			GUI.BeginGroup(r_rect);	
			
			tRotation=GUI.matrix;
			GUI.matrix=tRotation;
			GUIUtility.RotateAroundPivot(f_pendulumAngle,new Vector2(128,156));
			GUI.Label(new Rect(96,0,64,512),t_pendulum,"labelNull");
			GUI.matrix=tRotation;
			
			GUI.Label(new Rect(0,64,256,256),t_body,"labelNull");
			
			GUIUtility.RotateAroundPivot(360f/12f,new Vector2(128,156));
			GUI.DrawTexture(new Rect(120,110,16,64),t_clockHandHour);	
			GUI.matrix=tRotation;
			
			GUIUtility.RotateAroundPivot(75f,new Vector2(128,156));
			GUI.DrawTexture(new Rect(120,50,16,128),t_clockHandMinute);
			GUI.matrix=tRotation;
			
			GUIUtility.RotateAroundPivot(f_secondAngle,new Vector2(128,156));
			GUI.DrawTexture(new Rect(120,56,16,128),t_clockHandSecond);
			GUI.matrix=tRotation;
			
			GUI.Label(new Rect(0,66,256,256),t_glass,"labelNull");
			
			GUI.EndGroup();
		}
		
		// r_rect holds the group rectangle of whichever layout ran above. The tooltip appears only
		// in tutorial mode, but it is always hidden on leaving.
		if(r_rect.Contains(Event.current.mousePosition))
			if(b_tooltip==false)
				{
					b_tooltip=true;
					if(profile.b_tutorial) mouseCursor.SetTooltip(true,s_tooltip);	
				}
		if(!r_rect.Contains(Event.current.mousePosition))
			if(b_tooltip==true)
				{
					b_tooltip=false;
					mouseCursor.SetTooltip(false,string.Empty);
				}
	} // OnGUI
	
	void SetCounter(int ai_value)
	{
		// Every call restarts the clock from invisible and fading in.
		f_guiAlpha=0;
		i_guiFadeDirection=1;
			
		// Two ticks per unit, since Update ticks every half second.
		i_counter=ai_value*2;
		f_secondAngle=3*i_counter;
		b_run=true;
	} // SetCounter
	
	IEnumerator Hide(bool ab_later)
	{
		// Waits one second, plays ac_clockEnd, waits its full length, then starts the fade-out.
		// With ab_later false, the sound is skipped and the fade-out starts immediately.
		if(ab_later)
		{
			audio.clip=ac_clockEnd;
			yield return new WaitForSeconds(1.0f);
			audio.Play();
			yield return new WaitForSeconds(audio.clip.length);
		}
		i_guiFadeDirection=-1;
	} // Hide
} // CLASS
