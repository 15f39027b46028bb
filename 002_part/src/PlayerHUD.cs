/*
 * Tracks one racer's standing and powerup timer. For the local player it also drives the menu's
 * lap time, speedometer, position and powerup fill displays. Position is recomputed every 0.2 s
 * from the progress values in Global.l_players. The powerup bar counts down in 0.03 s steps after
 * SetPUTimer, until it runs out or RemovePUTimer cancels it.
 */
using UnityEngine;
using System;

public class PlayerHUD : MonoBehaviour
{
  #region private variables

  private PlayerSetup o_playerSetup;
  private Transform tr_this;

  private static int drawPos;

  private Vector3 v_scrPos; 
  
  //-----------

  private int i_myPosition;
  private int i_positionChanges;
  private int i_prevPosition;
  private int i_myPosHelper;

  private float f_myProgress;
  private int i_allPlayers;

  private PowerupType en_currPowerup;
  private float f_puTimer;
  private float f_puDuration;

  #endregion

  private static int drawedFrame = 0;

  void Awake()
  {
    tr_this = transform;
  }

	void Start() 
  {
    o_playerSetup = GetComponent<PlayerSetup>();

    InvokeRepeating("CheckMyPosition", 0.2f, 0.2f);
	}
	
	void Update() 
  {
    if (!o_playerSetup.isLocalPlayer) return;

    MultiMenu.Instance.o_currLapTime.text = Global.TimeFromValueMinSec(o_playerSetup.playerTimer.GetCurrentLapTime());

    if (GameNetworkMgr.instance.CurrentGameState == GameState.Race)
    {
      MultiMenu.Instance.o_speedoMeter.width = (int)(o_playerSetup.chrControl.CurrentSpeed * 10f);
    }
	}

  void OnGUI()
  {

    // Scales the GUI from a 1024x768 layout to the screen, pivoting at the top-left. The speed
    // panel below shows only in the editor or in debug builds.
    GUIUtility.ScaleAroundPivot(new Vector2(Convert.ToSingle(Screen.width) / 1024f, Convert.ToSingle(Screen.height) / 768f),
                            new Vector2(0f,0f));

    if (!o_playerSetup.isLocalPlayer) return;
    
    if (!Application.isEditor && !Debug.isDebugBuild) return;

    if (GameNetworkMgr.instance.CurrentGameState == GameState.Race)
    {
      GUI.BeginGroup(new Rect(15,658,310,50));
      GUI.Box(new Rect(0, 0, 310, 50), "");
      
      GUI.Label(new Rect(5, 3, 280, 25), o_playerSetup.chrControl.CurrentSpeed.ToString(".0"));
      
      GUI.Box(new Rect(5, 25, (o_playerSetup.chrControl.CurrentSpeed*10), 20), "");
      GUI.Box(new Rect(5, 25, (o_playerSetup.chrControl.CurrentSpeed*10), 20), "");
      
      GUI.EndGroup();
    }
  }

  public void DrawRaceProgress(Rect ar_rect)
  {
    GUI.Box(new Rect(ar_rect.x, ar_rect.y, 100f, ar_rect.height), o_playerSetup.myName);

    ar_rect.x += 100f;
    ar_rect.width -= 100f;

    // The width left after the 100-wide name box is split evenly per lap. With a width of 500 and
    // 4 laps, each lap box is (500 - 100) / 4 = 100 wide. A bar as wide as RaceProgress is then
    // drawn over them.
    float subWidth = 1f/Track.Instance.laps;
    for (int ii = 0; ii < Track.Instance.laps; ii++)
    {
      GUI.Box(new Rect(ar_rect.x + ii*ar_rect.width*subWidth, ar_rect.y, ar_rect.width*subWidth, ar_rect.height), Global.TimeFromValueMinSec(o_playerSetup.playerTimer.GetLapTime(ii)));
    }

    GUI.Box(new Rect(ar_rect.x, ar_rect.y, ar_rect.width*o_playerSetup.playerTimer.RaceProgress, ar_rect.height), "");
  }

  public int MyPosition { get { return i_myPosition; } }
  public int PositionChanges { get { return i_positionChanges; } }

  /// <summary>
  /// Rank is 1 plus the number of other players strictly ahead, so ties share a place: progress 0.4
  /// against 0.6, 0.4 and 0.2 gives rank 2. PositionChanges adds the size of each jump, including
  /// the first one from 0.
  /// </summary>
  void CheckMyPosition()
  {
    i_prevPosition = i_myPosition;
    i_myPosHelper = 1;
    i_allPlayers = Global.l_players.Count;
    f_myProgress = o_playerSetup.playerTimer.RaceProgress;

    for (int ii = 0; ii < Global.l_players.Count; ii++)
    {
      if (Global.l_players[ii].i_ID != o_playerSetup.i_myID)
      {
        if (Global.l_players[ii].o_timer.RaceProgress > f_myProgress)
        {
          i_myPosHelper++;
        }
      }
    }

    i_myPosition = i_myPosHelper;

    i_positionChanges += Math.Abs(i_myPosition - i_prevPosition);

    if (o_playerSetup.isLocalPlayer)
    {
      MultiMenu.Instance.o_myPosition.text = i_myPosition.ToString();
    }
  }

  public void SetPUTimer(PowerupType aen_type, float af_duration)
  {
    if (!o_playerSetup.isLocalPlayer) return;

    en_currPowerup = aen_type;
    f_puTimer = af_duration;
    f_puDuration = af_duration;

    MultiMenu.Instance.PowerupEffectStarted(en_currPowerup);

    if (IsInvoking("CountDownPUTimer")) CancelInvoke("CountDownPUTimer");

    InvokeRepeating("CountDownPUTimer", 0.03f, 0.03f);
  }

  /// <summary>
  /// One fill runs from full to empty and the other from empty to full. A 3 s effect takes about
  /// 100 ticks.
  /// </summary>
  void CountDownPUTimer()
  {
    MultiMenu.Instance.go_powerupEffectBg01.fillAmount = f_puTimer / f_puDuration;
    MultiMenu.Instance.go_powerupEffectBg02.fillAmount = 1f - f_puTimer / f_puDuration;

    f_puTimer -=  .03f;

    if (f_puTimer <= 0f)
    {
      CancelInvoke("CountDownPUTimer");

      MultiMenu.Instance.PowerupEffectEnded();
    }
  }

  public void RemovePUTimer(PowerupType aen_type)
  {
    if (!o_playerSetup.isLocalPlayer) return;

    // Ends the display only if the removed powerup is the one being shown.
    if (IsInvoking("CountDownPUTimer") && en_currPowerup == aen_type)
    {
      CancelInvoke("CountDownPUTimer");

      MultiMenu.Instance.PowerupEffectEnded();
    }
  }
}
