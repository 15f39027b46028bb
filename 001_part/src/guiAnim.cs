/*
 * Plays a flipbook of textures drawn at r_rect, advancing one frame every f_time seconds. Once
 * mode destroys the object after the last frame; Loop mode wraps back to the first.
 */
using UnityEngine;

[System.Serializable]
public class guiAnim : MonoBehaviour {
	public Rect r_rect;
	public Texture[] t_frames;
	public float f_time;
	public e_playTypes playMode;
	
	float f_counter;
	int i_frameIdx;
	Texture t_currentFrame;
	
	public virtual void Start () {		
		f_counter=f_time;
		t_currentFrame=t_frames[0];
		// Frame 0 is already shown, so the index points at the next frame. Example: 3 frames in
		// Once mode show 0, 1 and 2 for f_time each, then destroy the object.
		i_frameIdx=1;
	}
	
	public virtual void FixedUpdate () {
		f_counter-=Time.deltaTime;
		if (f_counter<=0){
			f_counter=f_time;
			NextFrame();
		}
	}
	
	public virtual void OnGUI () {
		Graphics.DrawTexture(r_rect,t_currentFrame);
	}
	
	public virtual void NextFrame () {
		if (playMode==e_playTypes.Once){		
			if (t_frames.Length>i_frameIdx){				
				t_currentFrame=t_frames[i_frameIdx];
				i_frameIdx++;
			}else{
				Destroy(this.gameObject);
			}
		}
		
		if (playMode==e_playTypes.Loop){		
			if (t_frames.Length>i_frameIdx){				
				t_currentFrame=t_frames[i_frameIdx];
				i_frameIdx++;
			}else{
				i_frameIdx=0;
				t_currentFrame=t_frames[i_frameIdx];
				i_frameIdx++;
			}
		}
	}
	
	public virtual void Main () { }
}
