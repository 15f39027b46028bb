/*
 * Drives a scene light from the season and weather strings in profile. Start sets the light's
 * color and intensity at once to the current values. Each Update then fades toward new values when
 * those strings change, sends bloom settings to the "Main Camera" object once per season, and, if
 * b_rotate is set, swings the light between two X-axis angles. A fade is detected by comparing the
 * cached s_season and s_weather with profile, and the cache is updated only when the fade's
 * progress reaches 1. Start must run first, because it caches the transform, the camera and the
 * starting values.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class sun : MonoBehaviour {
	public bool			b_rotate;
	public int			i_minAngle;
	public int			i_maxAngle;
	public Color		c_springColor;
	public Color		c_summerColor;
	public Color		c_fallColor;
	public Color		c_winterColor;
	public float		f_sunnyIntensity;
	public float		f_fogIntensity;
	public float		f_stormIntensity;
	public float		f_rainbowIntensity;
	public float		f_snowIntensity;
	public float		f_blizzardIntensity;
	public float		f_rainIntensity;
	public float		f_bloomTresholdSpring			= 0.18f;
	public float		f_bloomIntensitySpring			= 1f;
	public float		f_bloomTresholdSummer			= 0.18f;
	public float		f_bloomIntensitySummer			= 1f;
	public float		f_bloomTresholdFall				= 0.18f;
	public float		f_bloomIntensityFall			= 1f;
	public float		f_bloomTresholdWinter			= 0.18f;
	public float		f_bloomIntensityWinter			= 1f;
	
	/// <summary>
	/// Current sine phase in degrees, derived from f_time in the rotation step at the end of
	/// Update.
	/// </summary>
	private float		f_deg;
	/// <summary>
	/// Blend factor from 0 to 1 between i_minAngle and i_maxAngle.
	/// </summary>
	private float		f_tRotation;
	/// <summary>
	/// Progress of the color fade, from 0 to 1; one counter is shared by all seasons, so a season
	/// change during a fade continues from the progress already reached.
	/// </summary>
	private float		f_tColor;
	private float		f_tIntensity;
	/// <summary>
	/// Start intensity of the weather fade; it is replaced by the reached intensity only when a
	/// fade ends.
	/// </summary>
	private float		f_intensity;
	
	/// <summary>
	/// Season and weather whose light values are fully applied; a mismatch with profile means a
	/// fade is running.
	/// </summary>
	private string		s_season;
	/// <summary>
	/// Season whose bloom settings were last sent; it starts empty so that the first Update sends
	/// them.
	/// </summary>
	private string		s_bloomSeason;
	private string		s_weather;
	
	private Transform	tr_this;
	private GameObject	go_camera;
	
	/// <summary>
	/// Seconds driving the rotation phase, seeded from profile.i_seconds so the position follows
	/// that stored time.
	/// </summary>
	private float		f_time;
	
	public void Start () {
		tr_this					= transform;
		
		// A season or weather string that matches no case leaves the light's color or intensity as
		// set in the scene.
		switch (profile.s_season) {
		case "Spring":
			light.color			= c_springColor;
			break;
		case "Summer":
			light.color			= c_summerColor;
			break;
		case "Fall":
			light.color			= c_fallColor;
			break;
		case "Winter":
			light.color			= c_winterColor;
			break;
		}
		
		switch (profile.s_weather) {
		case "Sunny":
			light.intensity		= f_sunnyIntensity;
			break;
		case "Fog":
			light.intensity		= f_fogIntensity;
			break;
		case "Storm":
			light.intensity		= f_stormIntensity;
			break;
		case "Rainbow":
			light.intensity		= f_rainbowIntensity;
			break;
		case "Snow":
			light.intensity		= f_snowIntensity;
			break;
		case "Blizzard":
			light.intensity		= f_blizzardIntensity;
			break;
		case "Rain":
			light.intensity		= f_rainIntensity;
			break;
		}
		
		// Caching the current values means the first Update sees no change and starts no fade.
		s_season				= profile.s_season;
		s_bloomSeason			= string.Empty;
		s_weather				= profile.s_weather;
		
		f_intensity				= light.intensity;
		
		f_time					= profile.i_seconds;
		
		// GameObject.Find returns null if no object has this name, and Update then does nothing.
		go_camera				= GameObject.Find("Main Camera");
	}
	
	
	public void Update () {
		// Without the camera, no fade, bloom message or rotation runs.
		if (go_camera == null) return;
		
		Hashtable h;
		
		switch (profile.s_season) {
		case "Spring":
			// Sent once per season change; DontRequireReceiver means no error if nothing on the
			// camera has SetParams, and the receiver must read the keys "treshold" and
			// "intensity".
			if (s_bloomSeason != profile.s_season) {
				s_bloomSeason			= profile.s_season;
				
				h = new Hashtable();
				h["treshold"]			= f_bloomTresholdSpring;
				h["intensity"]			= f_bloomIntensitySpring;
				
				go_camera.SendMessage("SetParams", h, SendMessageOptions.DontRequireReceiver);
			}
		
			// Fades from the fixed preceding color in the Spring-Summer-Fall-Winter cycle, not
			// from the light's current color; f_tColor grows by 0.2 per second, so a fade lasts
			// about 5 seconds (about 0.0033 per frame at 60 fps), and the Lerp runs before the
			// increment.
			if (s_season != profile.s_season) {
				light.color				= Color.Lerp(c_winterColor, c_springColor, f_tColor); 
	    
	    		f_tColor				+= Time.deltaTime * 0.2f;
	    
	   			if (f_tColor >= 1) {
	      			s_season			= profile.s_season;
	      			
	      			f_tColor			= 0;
	    		}
	  		}
			break;
		case "Summer":
			if (s_bloomSeason != profile.s_season) {
				s_bloomSeason			= profile.s_season;
				
				h = new Hashtable();
				h["treshold"]			= f_bloomTresholdSummer;
				h["intensity"]			= f_bloomIntensitySummer;

				go_camera.SendMessage("SetParams", h, SendMessageOptions.DontRequireReceiver);
			}
		
			if (s_season != profile.s_season) {
				// Same fade as for Spring, here from the Spring color to the Summer color.
				light.color				= Color.Lerp(c_springColor, c_summerColor, f_tColor); 
	    
	    		f_tColor				+= Time.deltaTime * 0.2f;
	    
	   			if (f_tColor >= 1) {
	      			s_season			= profile.s_season;
	      			
	      			f_tColor			= 0;
	    		}
	  		}
			break;
		case "Fall":
			if (s_bloomSeason != profile.s_season) {
				s_bloomSeason			= profile.s_season;
				
				h = new Hashtable();
				h["treshold"]			= f_bloomTresholdFall;
				h["intensity"]			= f_bloomIntensityFall;

				go_camera.SendMessage("SetParams", h, SendMessageOptions.DontRequireReceiver);
			}
		
			if (s_season != profile.s_season) {
				// Same fade, from the Summer color to the Fall color.
				light.color				= Color.Lerp(c_summerColor, c_fallColor, f_tColor); 
	    
	    		f_tColor				+= Time.deltaTime * 0.2f;
	    
	   			if (f_tColor >= 1) {
	      			s_season			= profile.s_season;
	      			
	      			f_tColor			= 0;
	    		}
	  		}
			break;
		case "Winter":
			if (s_bloomSeason != profile.s_season) {
				s_bloomSeason			= profile.s_season;
				
				h = new Hashtable();
				h["treshold"]			= f_bloomTresholdWinter;
				h["intensity"]			= f_bloomIntensityWinter;

				go_camera.SendMessage("SetParams", h, SendMessageOptions.DontRequireReceiver);
			}
		
			if (s_season != profile.s_season) {
				// Same fade, from the Fall color to the Winter color.
				light.color				= Color.Lerp(c_fallColor, c_winterColor, f_tColor); 
	    
	    		f_tColor				+= Time.deltaTime * 0.2f;
	    
	   			if (f_tColor >= 1) {
	      			s_season			= profile.s_season;
	      			
	      			f_tColor			= 0;
	    		}
	  		}
			break;
		}
		
		// Weather fades start from f_intensity and not from a fixed value, so they begin from
		// whatever intensity the previous weather left; they use the same rate of about 5 seconds.
		switch (profile.s_weather) {
		case "Sunny":
			if (s_weather != profile.s_weather) {
				light.intensity			= Mathf.Lerp(f_intensity, f_sunnyIntensity, f_tIntensity); 
	    
	    		f_tIntensity			+= Time.deltaTime * 0.2f;
	    
	   			if (f_tIntensity >= 1) {
	      			s_weather			= profile.s_weather;
	      			
	      			// The reached intensity becomes the start point of the next weather fade.
	      			f_intensity			= light.intensity;
	      			f_tIntensity		= 0;
	    		}
	  		}
			break;
		case "Fog":
			if (s_weather != profile.s_weather) {
				light.intensity			= Mathf.Lerp(f_intensity, f_fogIntensity, f_tIntensity); 
	    
	    		f_tIntensity			+= Time.deltaTime * 0.2f;
	    
	   			if (f_tIntensity >= 1) {
	      			s_weather			= profile.s_weather;
	      			
	      			f_intensity			= light.intensity;
	      			f_tIntensity		= 0;
	    		}
	  		}
			break;
		case "Storm":
			if (s_weather != profile.s_weather) {
				light.intensity			= Mathf.Lerp(f_intensity, f_stormIntensity, f_tIntensity); 
	    
	    		f_tIntensity			+= Time.deltaTime * 0.2f;
	    
	   			if (f_tIntensity >= 1) {
	      			s_weather			= profile.s_weather;
	      			
	      			f_intensity			= light.intensity;
	      			f_tIntensity		= 0;
	    		}
	  		}
			break;
		case "Rainbow":
			if (s_weather != profile.s_weather) {
				light.intensity			= Mathf.Lerp(f_intensity, f_rainbowIntensity, f_tIntensity); 
	    
	    		f_tIntensity			+= Time.deltaTime * 0.2f;
	    
	   			if (f_tIntensity >= 1) {
	      			s_weather			= profile.s_weather;
	      			
	      			f_intensity			= light.intensity;
	      			f_tIntensity		= 0;
	    		}
	  		}
			break;
		case "Snow":
			if (s_weather != profile.s_weather) {
				light.intensity			= Mathf.Lerp(f_intensity, f_snowIntensity, f_tIntensity); 
	    
	    		f_tIntensity			+= Time.deltaTime * 0.2f;
	    
	   			if (f_tIntensity >= 1) {
	      			s_weather			= profile.s_weather;
	      			
	      			f_intensity			= light.intensity;
	      			f_tIntensity		= 0;
	    		}
	  		}
			break;
		case "Blizzard":
			if (s_weather != profile.s_weather) {
				light.intensity			= Mathf.Lerp(f_intensity, f_blizzardIntensity, f_tIntensity); 
	    
	    		f_tIntensity			+= Time.deltaTime * 0.2f;
	    
	   			if (f_tIntensity >= 1) {
	      			s_weather			= profile.s_weather;
	      			
	      			f_intensity			= light.intensity;
	      			f_tIntensity		= 0;
	    		}
	  		}
			break;
		case "Rain":
			if (s_weather != profile.s_weather) {
				light.intensity			= Mathf.Lerp(f_intensity, f_rainIntensity, f_tIntensity); 
	    
	    		f_tIntensity			+= Time.deltaTime * 0.2f;
	    
	   			if (f_tIntensity >= 1) {
	      			s_weather			= profile.s_weather;
	      			
	      			f_intensity			= light.intensity;
	      			f_tIntensity		= 0;
	    		}
	  		}
			break;
		}
		
		if (b_rotate) {
			// f_deg rises one degree per second, so a full cycle lasts 360 seconds; at f_time 0,
			// sin 225° ≈ -0.707 gives f_tRotation ≈ 0.146, at 45 seconds sin 270° = -1 gives
			// i_minAngle, and at 225 seconds sin 450° = 1 gives i_maxAngle.
			f_deg					= 225f + (f_time * 1f);
			f_time					+= Time.deltaTime;
			// Shifting and halving maps the sine's -1..1 range onto the 0..1 blend range.
			f_tRotation				= (Mathf.Sin(f_deg * Mathf.Deg2Rad) + 1) * 0.5f;
			tr_this.rotation		= Quaternion.Lerp(Quaternion.AngleAxis(i_minAngle, Vector3.right), Quaternion.AngleAxis(i_maxAngle, Vector3.right), f_tRotation);
		}
	}
}
