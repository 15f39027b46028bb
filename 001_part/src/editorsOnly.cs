/*
 * An editing aid that persists across scenes. It turns off the music object, draws an optional
 * backdrop and a set of test boxes placed along a circular arc, and grants 100000 money the first
 * time scene index 1 loads.
 */
using UnityEngine;

public class editorsOnly : MonoBehaviour 
{
	public GameObject go_music;
	public Texture t_emp;
	public Vector2 v_offset;
	public float f_radius;
	public float f_from;
	public float f_to;
	public int i_piece;
	
	private bool b_initialized;
	private string s_level;
	
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this);
		if(go_music!=null) go_music.SetActive(false);
		s_level="1";
	} // Start
	
	void OnGUI()
	{
		Vector2[] positions;
		
		if(t_emp!=null)
		{
			GUI.depth=-1;
			GUI.DrawTexture(new Rect(0,0,1280,800),t_emp);
		}
		
		
		positions=IconPositions(f_radius,f_from,f_to,i_piece);
		foreach(Vector2 v_pos in positions) GUI.Box(new Rect(v_pos.x+v_offset.x,v_pos.y+v_offset.y,64,64),"E");
	} // OnGUI
	
	void OnLevelWasLoaded(int ai_levelIdx)
	{
		if((b_initialized==false)&&(ai_levelIdx==1))
		{
			b_initialized=true;
			profile.money=100000;
		}
	} // OnLevelWasLoaded
	
	Vector2[] IconPositions(float af_radius,float af_fromAngle,float af_toAngle,int ai_piece)
	{
		var angle=0.0f;
		var interval=0.0f;
		Vector2[] tempPositions=new Vector2[]{};
				
		tempPositions=new Vector2[ai_piece];
		angle=af_fromAngle;
		// Splits the arc into ai_piece-1 steps so that both ends get a box. Radius 100 from 0 to
		// 90 with 3 pieces gives 45 degree steps: (100,0), (70.7,70.7), (0,100). With one piece
		// the step is never used, and the single point sits at the start angle.
		interval=(af_toAngle-af_fromAngle)/(ai_piece-1);
		for(var idx=0;idx<ai_piece;idx++)
		{
			tempPositions[idx].x=Mathf.Cos(angle*Mathf.Deg2Rad)*af_radius;
			tempPositions[idx].y=Mathf.Sin(angle*Mathf.Deg2Rad)*af_radius;
			
			angle=angle+interval;
		} // for
		
		return tempPositions;
	} // IconPositions
} // CLASS
