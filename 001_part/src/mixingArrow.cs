/*
 * Drives one falling arrow of a timing mini-game: the arrow moves down each frame, turns active
 * once the start marker's height reaches it, and then listens for its own direction as a key
 * press, a mouse drag in the editor, or a one-finger swipe. While it is active, its child spins
 * and its colour follows the vertical gap between the marker and the arrow. A matching input
 * grades that gap into a result sent to the parent. Leaving the active window without a press
 * sends a miss instead. Both paths end in ShowParticle, which destroys the arrow.
 * SetStartActivator must run before SetEndActivator, and StartArrow sets the fall speed.
 */
using UnityEngine;

[System.Serializable]
public class mixingArrow : MonoBehaviour {
	
	private float f_activeLimit;
	private float f_speed;
	private bool b_active;
	private bool b_keyPressed;
	private Transform tr_childArrow;
	private float f_rotateValue;
	
	private Vector3 v_activatedPosition;
	
	private GameObject go_activatorStart;
	private GameObject go_activatorEnd;
	
	private bool b_wasActive;
	
	private string s_key;
	
	private float f_pressPosition;
	/// <summary>
	/// Upper bounds of the five grading bands for the marker-to-arrow gap, shared by the colour
	/// ramp in Update and the grade search in CorrectInput.
	/// </summary>
	private float[] f_percents;
	
	private bool b_up;
	private bool b_down;
	private bool b_left;
	private bool b_right;
	
	private Vector2 v_tapPosition = Vector2.zero;
	/// <summary>
	/// Swipe rates for the smallest and largest screens; Start interpolates between them by screen
	/// diameter.
	/// </summary>
	private float f_swipePad = 20f;
	private float f_swipePhone = 4f;
	private float f_swipeRate;
	private float f_swipeIntervalH;
	
	private bool b_watchTap;
	
	private Material m_arrow;	

	private Transform tr_this;
	private Transform tr_activator;
	
	public virtual void Start () { 
		f_percents = new float[] {0.2f, 0.4f, 0.6f, 0.8f, 1.0f};
		
		tr_this = this.transform;
		
		// With several children, the last one iterated becomes the spinning, coloured arrow.
		foreach(var a in tr_this)
			tr_childArrow = a as Transform;
		
		// The direction key comes from the instantiated prefab name; any other name leaves s_key
		// unset.
		switch(gameObject.name) 
		{ 
			case "MixArrowLeft(Clone)": 
				s_key = "left";
				break; 
			case "MixArrowRight(Clone)": 
				s_key = "right";
				break; 
			case "MixArrowUp(Clone)": 
				s_key = "up";
				break; 
			case "MixArrowDown(Clone)": 
				s_key = "down";
				break; 
		}
		
		m_arrow = tr_childArrow.renderer.material;
		m_arrow.SetColor("_Color", new Color(1f, 0f, 0f));
		
		float f_diameter;
		if(global.f_screenDiameter >= 3.5f)
			if(global.f_screenDiameter <= 10f)
				f_diameter = global.f_screenDiameter;
			else
				f_diameter = 10f;
		else
			f_diameter = 3.5f;
		
		// Diameter is clamped to 3.5..10 and mapped linearly onto 4..20 swipes per screen width;
		// e.g. a diameter of 6.75 gives 4 + 16 * 0.5 = 12, so a swipe must travel one twelfth of
		// the screen width.
		f_swipeRate = f_swipePhone + (f_swipePad - f_swipePhone) * ((f_diameter - 3.5f) / 6.5f);
		f_swipeIntervalH = Screen.width / f_swipeRate;
		// In the editor the threshold is fixed at one fifteenth of the screen width, whatever the
		// reported diameter.
		if(Application.isEditor)
			f_swipeIntervalH = Screen.width / 15f;
	}
	
	public virtual void Update () {
		#region Блок перебора нажатий клавиш
		if(b_active)
		{
			Vector2 swipeVector = new Vector2();
			
			if(Input.GetKeyDown(s_key))
				CorrectInput();
			
			//Проверка нажатий в среде Unity
			if(Application.isEditor)
			{
				if(Input.GetKeyDown(KeyCode.Mouse0))
				{
					// A new press clears the previous direction and records the start point; the
					// drag is then measured every frame while it is being watched.
					b_up = b_down = b_left = b_right = false;
					b_watchTap = true;
					v_tapPosition = Input.mousePosition;
				}
				
				//Отслеживаем конец касания
				if(b_watchTap)
				{
					swipeVector = (Vector2)Input.mousePosition - v_tapPosition;
					// Squared lengths avoid a square root; the larger axis picks the direction,
					// and an equal split counts as vertical.
					if(swipeVector.sqrMagnitude > f_swipeIntervalH * f_swipeIntervalH)
					{
						if(Mathf.Abs(swipeVector.x) > Mathf.Abs(swipeVector.y))
						{
							b_up = b_down = false;
							b_left = swipeVector.x < 0;
							b_right = !b_left;
						}
						else
						{
							b_left = b_right = false;
							b_up = swipeVector.y > 0;
							b_down = !b_up;						
						}

						if(!(b_up || b_down || b_left || b_right))
							b_watchTap = true;
						else
							b_watchTap = false;
						
						// Only a swipe matching this arrow's key counts; a swipe in another
						// direction just stops tracking this press without any result.
						if(!b_watchTap)
						{
							if((b_up && s_key == "up") ||
							   (b_down && s_key == "down") || 
							   (b_left && s_key == "left") || 
							   (b_right && s_key == "right"))
								CorrectInput();
						}
					}
				}
				
				if(Input.GetKeyUp(KeyCode.Mouse0))
				{
					if(b_watchTap)
						b_watchTap = false;
				}
			}
			
			//Проверка нажатий на устройствах с поддержкой мультитача
			if(Input.touchCount == 1)
			{
				// Reached only with exactly one touch; the swipe rules mirror the mouse path
				// above.
				var t_phone = Input.touches[0];
				{
					switch(t_phone.phase)
					{
						case TouchPhase.Began:
							//Инициализация
							b_up = b_down = b_left = b_right = false;
							b_watchTap = true;
							v_tapPosition = t_phone.position;		
							
							break;
						case TouchPhase.Moved:
							//Отслеживаем движение касания							
							if(b_watchTap)
							{
								swipeVector = t_phone.position - v_tapPosition; //Вычисляем смещение
								if(swipeVector.sqrMagnitude > f_swipeIntervalH * f_swipeIntervalH)
								{
									//Теперь смотрим в какую сторону пользователь проводил пальцем
									if(Mathf.Abs(swipeVector.x) > Mathf.Abs(swipeVector.y))
									{
										b_up = b_down = false;
										b_left = swipeVector.x < 0;
										b_right = !b_left;
									}
									else
									{
										b_left = b_right = false;
										b_up = swipeVector.y > 0;
										b_down = !b_up;						
									}
									
									//Если нет ни горизонтали, ни вертикали, ждём дальнейших событий
									if(!(b_up || b_down || b_left || b_right))
										b_watchTap = true;	//Ждём дальнейших событий
									else
										b_watchTap = false; //Свайп был совершён				
									
									if(!b_watchTap)
									{
										if((b_up && s_key == "up") ||
										   (b_down && s_key == "down") || 
										   (b_left && s_key == "left") || 
										   (b_right && s_key == "right"))
											CorrectInput();
									}							
								}
							}
							
							break;
						case TouchPhase.Ended:
						case TouchPhase.Canceled:
							if(b_watchTap)
								b_watchTap = false;
							break;
					}
				}
			}
			
			tr_childArrow.Rotate(Vector3.up * f_rotateValue * Time.deltaTime);
			float f_position;
			f_position = tr_activator.position.y - tr_this.position.y;
			
			// Colour goes red to yellow over a gap of 0..0.2, yellow to green over 0.2..0.4, stays
			// green to 0.6, then returns to yellow by 0.8 and red by 1.0; e.g. a gap of 0.3 gives
			// (0.5, 1, 0). A gap of 1.0 or more keeps the last colour.
			if(f_position < f_percents[0])
				m_arrow.SetColor("_Color", new Color(1f, f_position / 0.2f, 0f));
			else if(f_position < f_percents[1])
				m_arrow.SetColor("_Color", new Color(1f - (f_position - 0.2f) / 0.2f, 1, 0f));
			else if(f_position < f_percents[2])
				m_arrow.SetColor("_Color", new Color(0f, 1, 0f));
			else if(f_position < f_percents[3])
				m_arrow.SetColor("_Color", new Color((f_position - 0.6f) / 0.2f, 1, 0f));
			else if(f_position < f_percents[4])
				m_arrow.SetColor("_Color", new Color(1, 1 - (f_position - 0.8f) / 0.2f, 0f));
		}
		#endregion

		//Проверка активации
		tr_this.Translate(0, Time.deltaTime * -f_speed, 0);
			// Activation happens once: b_wasActive, set when the window closes, stops
			// re-activation as the arrow keeps falling.
			if(tr_activator.position.y >= tr_this.position.y)
				if(!b_active && !b_wasActive)
					ActivateArrow();
			
			// The window closes when the gap reaches f_activeLimit, the start-to-end marker
			// distance; a miss is reported only if no matching input came first.
			if(tr_activator.position.y - tr_this.position.y >= f_activeLimit)
				if(b_active)
				{
					b_wasActive = true;
					b_active = false;
					if(!b_keyPressed)
					{
						tr_this.parent.SendMessage("Result", "Miss");
						ShowParticle(false);
					}
				}
    }

	public virtual void CorrectInput () {		
		int i_count;
		
		b_keyPressed = true;
		f_pressPosition = tr_activator.position.y - tr_this.position.y;		
		// Finds the first band whose bound is not below the press gap; e.g. 0.5 passes 0.2 and 0.4
		// and stops at 0.6, giving index 2, Perfect. A gap of 0.2 or less is Early; a gap above
		// 0.8 up to 1.0 is Late.
		for(i_count=0; f_pressPosition > f_percents[i_count]; i_count++) { }
		
		switch(i_count)
		{
			case 0: 
				tr_this.parent.SendMessage("Result", "Early");
				ShowParticle(false);
				break;
			case 1: 
				tr_this.parent.SendMessage("Result", "Good");
				ShowParticle(true);
				break;
			case 2: 
				tr_this.parent.SendMessage("Result", "Perfect");
				ShowParticle(true);
				break;
			case 3: 
				tr_this.parent.SendMessage("Result", "Good");
				ShowParticle(true);
				break;
			case 4: 
				tr_this.parent.SendMessage("Result", "Late");
				ShowParticle(false);
				break;
		}	
	}

	public virtual void StartArrow (float af_speed) {
		f_speed = af_speed;
	}

	public virtual void SetStartActivator (GameObject ago_activator) {
		go_activatorStart = ago_activator;
		tr_activator = go_activatorStart.transform;
	}

	public virtual void SetEndActivator (GameObject ago_activator) {
		go_activatorEnd = ago_activator;
		// Uses tr_activator from SetStartActivator; the limit is the start marker's height above
		// the end marker.
		SetLimit(tr_activator.position.y - go_activatorEnd.transform.position.y);
	}

	public virtual void SetLimit (float af_limit) {
		f_activeLimit = af_limit;
	}

	public virtual void ActivateArrow () {
		b_active = true;
		// Spins the child one full turn per second while active.
		f_rotateValue = 360f;
	}

	public virtual void ShowParticle (bool ab_result) {
		GameObject go_effect = null;
		if(ab_result)
			go_effect = (GameObject)Instantiate(Resources.Load("ParticleFX/ArrowGoodFX"));
		else
			go_effect = (GameObject)Instantiate(Resources.Load("ParticleFX/ArrowBadFX"));
		
		go_effect.transform.position = tr_this.position;
		go_effect.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		// Every result path ends here, so the arrow is destroyed, and the effect removes itself
		// after two seconds.
		Destroy(gameObject);
		Destroy(go_effect, 2);
	}

	public virtual void Main () {
	}
}
