/*
 * Grades one arrow block of a timing game. ShowKey with a 'Start' marker arms the direction named
 * by the marker's parent, and an arrow key, an editor mouse drag or a single-finger swipe calls
 * the matching Input method. KeyPressed grades a press in the armed direction by where NowObject
 * sits along z relative to the Start, Icon and End markers. A wrong direction, or an 'End' marker
 * arriving while still armed, fails the combo. Each input disarms the block, the first failure
 * disables the children and sends the wrong animation upwards, and ComboEnd reports a combo that
 * stayed good.
 */
using System;
using Boo.Lang;
using UnityScript.Lang;
using UnityEngine;
using System.Security;

[Serializable]
public class block : MonoBehaviour
{
    private bool b_up;

    private bool b_down;

    private bool b_left;

    private bool b_right;

    /// <summary>
    /// Carries KeyPressed's result into b_comboOK; reset to false after each input.
    /// </summary>
    private bool b_keypressed;

    /// <summary>
    /// True only while a key window is armed; every input or an expired window clears it, so one
    /// window takes one input.
    /// </summary>
    private bool b_getKey;

    /// <summary>
    /// Overwritten by each graded input and cleared by an expired window; Update reacts as soon as
    /// it is false.
    /// </summary>
    private bool b_comboOK = true;

    /// <summary>
    /// Latches after the first failure so Disable and ApplyAnimation are sent once; nothing in this
    /// class clears it.
    /// </summary>
    private bool b_disabled;

    private GameObject go_pull;

    private UnityScript.Lang.Array s_wrongAnimList = new UnityScript.Lang.Array();

    private string[] s_wrongAnims;

    private Transform tr_parent;

    private Transform tr_start;

    private Transform tr_icon;

    private Transform tr_end;

    private int i_level;

    public string s_wrongAnim;

    private bool b_inputUp;

    private bool b_inputDown;

    private bool b_inputLeft;

    private bool b_inputRight;

    private Vector2 v_tapPosition = Vector2.zero;

    private float f_swipePad = 20;

    private float f_swipePhone = 4;

    private float f_swipeRate;

    /// <summary>
    /// Minimum drag distance in pixels before a swipe counts, set in Start from screen width and
    /// screen size.
    /// </summary>
    private float f_swipeIntervalH;

    /// <summary>
    /// True from press or touch until a direction is recognised or the finger lifts, so each drag
    /// yields at most one input.
    /// </summary>
    private bool b_watchTap;

    public virtual void Start()
    {
        string s_level = null;
        go_pull = GameObject.Find("NowObject");
        // The level is parsed from two characters at offset 9 of the object's name, so the name
        // must be at least 11 characters long; KeyPressed handles levels 1 to 5.
        s_level = name.Substring(9, 2);
        i_level = UnityBuiltins.parseInt(s_level);
        double res;
        // Screen diameter is clamped to 3.5..10 and mapped linearly from f_swipePhone (4) to
        // f_swipePad (20), and the threshold is screen width divided by that rate. For example, a
        // diameter of 6.75 gives (6.75 - 3.5) / 6.5 = 0.5, a rate of 4 + 16 * 0.5 = 12, and a
        // 100-pixel threshold on a 1200-pixel-wide screen; larger screens need a smaller share of
        // the width.
        res = !((double) @global.f_screenDiameter >= 3.5) ? 3.5 : (!((double) @global.f_screenDiameter <= 10) ? 10 : @global.f_screenDiameter);
        f_swipeRate = f_swipePhone + (f_swipePad - f_swipePhone) * (((float) res - 3.5F) / 6.5F);
        f_swipeIntervalH = UnityEngine.Screen.width / f_swipeRate;
        // In the editor the threshold is a fixed fifteenth of the width.
        if (UnityEngine.Application.isEditor) f_swipeIntervalH = UnityEngine.Screen.width / 15f;
    }

    public virtual void Update()
    {
        Vector2 delta;
        delta = default(Vector2);
        // Arrow keys feed the same handlers as swipes while a window is armed.
        if (b_getKey)
        {
            if (Input.GetKeyDown("up")) InputUp();
            if (Input.GetKeyDown("down")) InputDown();
            if (Input.GetKeyDown("left")) InputLeft();
            if (Input.GetKeyDown("right")) InputRight();
        }
        // In the editor, mouse presses and drags emulate the touch swipe handled below.
        if (UnityEngine.Application.isEditor && b_getKey)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                b_inputUp = false;
                b_inputDown = false;
                b_inputLeft = false;
                b_inputRight = false;
                b_watchTap = true;
                v_tapPosition = (Vector2) Input.mousePosition;
            }
            if (b_watchTap)
            {
                delta = (Vector2) (Input.mousePosition - (Vector3) v_tapPosition);
                // Squared lengths are compared so no square root is needed; until the drag passes
                // the threshold, no direction is set.
                if (!((double) delta.sqrMagnitude <= f_swipeIntervalH * f_swipeIntervalH))
                {
                    // The larger axis decides, and an exact diagonal counts as vertical; screen y
                    // grows upwards, so a positive delta.y means up.
                    if (!((double) Mathf.Abs(delta.x) <= Mathf.Abs(delta.y)))
                    {
                        b_inputUp = b_inputDown = false;
                        b_inputLeft = delta.x < 0;
                        b_inputRight = !b_inputLeft;
                    }
                    else
                    {
                        b_inputLeft = b_inputRight = false;
                        b_inputUp = delta.y > 0;
                        b_inputDown = !b_inputUp;
                    }
                }
                bool b_swiped = b_inputUp;
                if (!b_swiped)
                {
                    b_swiped = b_inputDown;
                }
                if (!b_swiped)
                {
                    b_swiped = b_inputLeft;
                }
                if (!b_swiped)
                {
                    b_swiped = b_inputRight;
                }
                // Watching stops once any direction is set, so one drag fires one handler even if
                // it keeps moving.
                b_watchTap = !b_swiped;
                if (!b_watchTap)
                {
                    if (b_inputUp) InputUp();
                    if (b_inputDown) InputDown();
                    if (b_inputLeft) InputLeft();
                    if (b_inputRight) InputRight();
                }
            }
            if (Input.GetKeyUp(KeyCode.Mouse0) && b_watchTap) b_watchTap = false;
        }
        Touch tt;
        // Only single-finger touches are read, with the same detection as the mouse emulation
        // above.
        if (Input.touchCount == 1 && b_getKey)
        {
            tt = Input.touches[0];
            if (tt.phase == TouchPhase.Began)
            {
                b_inputUp = false;
                b_inputDown = false;
                b_inputLeft = false;
                b_inputRight = false;
                b_watchTap = true;
                v_tapPosition = tt.position;
            }
            else if (tt.phase == TouchPhase.Moved && b_watchTap)
            {
                delta = tt.position - v_tapPosition;
                if (!((double) delta.sqrMagnitude <= f_swipeIntervalH * f_swipeIntervalH))
                {
                    if (!((double) Mathf.Abs(delta.x) <= Mathf.Abs(delta.y)))
                    {
                        b_inputUp = b_inputDown = false;
                        b_inputLeft = delta.x < 0;
                        b_inputRight = !b_inputLeft;
                    }
                    else
                    {
                        b_inputLeft = b_inputRight = false;
                        b_inputUp = delta.y > 0;
                        b_inputDown = !b_inputUp;
                    }
                }
                bool b_swiped = b_inputUp;
                if (!b_swiped)
                {
                    b_swiped = b_inputDown;
                }
                if (!b_swiped)
                {
                    b_swiped = b_inputLeft;
                }
                if (!b_swiped)
                {
                    b_swiped = b_inputRight;
                }
                b_watchTap = !b_swiped;
                if (!b_watchTap)
                {
                    if (b_inputUp) InputUp();
                    if (b_inputDown) InputDown();
                    if (b_inputLeft) InputLeft();
                    if (b_inputRight) InputRight();
                }
            }
            else if (tt.phase == TouchPhase.Ended || tt.phase == TouchPhase.Canceled)
            {
                if (b_watchTap) b_watchTap = false;
            }
        }
        // Runs after this frame's input, so a failure set by a handler above is acted on in the
        // same frame: children receive Disable, and the accumulated wrong-animation names go
        // upwards to an optional receiver.
        if (!b_comboOK && !b_disabled)
        {
            b_disabled = true;
            BroadcastMessage("Disable");
            s_wrongAnimList.Add(s_wrongAnim);
            s_wrongAnims = (string[]) s_wrongAnimList.ToBuiltin(typeof(string));
            SendMessageUpwards("ApplyAnimation", s_wrongAnims, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// All four Input methods follow one pattern. The armed direction is graded by KeyPressed; any
    /// other direction sends 'Wrong' with success code 6. Either way the block disarms and
    /// b_comboOK takes the grade, so a wrong direction always fails the combo.
    /// </summary>
    public virtual void InputUp()
    {
        if (b_up)
        {
            b_keypressed = KeyPressed();
        }
        else
        {
            SendMessageUpwards("BonusCount", "Wrong");
            SendMessageUpwards("IncSuccessKey", 6);
        }
        b_getKey = false;
        b_up = false;
        b_comboOK = b_keypressed;
        b_keypressed = false;
    }

    public virtual void InputDown()
    {
        if (b_down)
        {
            b_keypressed = KeyPressed();
        }
        else
        {
            SendMessageUpwards("BonusCount", "Wrong");
            SendMessageUpwards("IncSuccessKey", 6);
        }
        b_getKey = false;
        b_down = false;
        b_comboOK = b_keypressed;
        b_keypressed = false;
    }

    public virtual void InputLeft()
    {
        if (b_left)
        {
            b_keypressed = KeyPressed();
        }
        else
        {
            SendMessageUpwards("BonusCount", "Wrong");
            SendMessageUpwards("IncSuccessKey", 6);
        }
        b_getKey = false;
        b_left = false;
        b_comboOK = b_keypressed;
        b_keypressed = false;
    }

    public virtual void InputRight()
    {
        if (b_right)
        {
            b_keypressed = KeyPressed();
        }
        else
        {
            SendMessageUpwards("BonusCount", "Wrong");
            SendMessageUpwards("IncSuccessKey", 6);
        }
        b_getKey = false;
        b_right = false;
        b_comboOK = b_keypressed;
        b_keypressed = false;
    }

    /// <summary>
    /// 'Start' opens the window for the direction named by the marker's parent and records that
    /// parent for KeyPressed and the later 'End'; 'End' closes an unanswered window as a failure.
    /// 'End' depends on tr_parent having been set by an earlier 'Start'.
    /// </summary>
    public virtual void ShowKey(GameObject ago_button)
    {
        if (ago_button.name == "Start")
        {
            tr_parent = ago_button.transform.parent;
            tr_icon = tr_parent.Find("Icon");
            tr_icon.SendMessage("SetKey", SendMessageOptions.DontRequireReceiver);
            string _switch = tr_parent.name;
            if (_switch == "Up")
            {
                b_getKey = true;
                b_up = true;
            }
            else if (_switch == "Down")
            {
                b_getKey = true;
                b_down = true;
            }
            else if (_switch == "Left")
            {
                b_getKey = true;
                b_left = true;
            }
            else if (_switch == "Right")
            {
                b_getKey = true;
                b_right = true;
            }
        }
        if (ago_button.name == "End")
        {
            string _switch = tr_parent.name;
            if (_switch == "Up")
            {
                // Only a window that is still armed fails; one already answered has cleared its
                // flag.
                if (b_up)
                {
                    b_getKey = false;
                    b_up = false;
                    b_comboOK = false;
                }
            }
            else if (_switch == "Down")
            {
                if (b_down)
                {
                    b_getKey = false;
                    b_down = false;
                    b_comboOK = false;
                }
            }
            else if (_switch == "Left")
            {
                if (b_left)
                {
                    b_getKey = false;
                    b_left = false;
                    b_comboOK = false;
                }
            }
            else if (_switch == "Right")
            {
                if (b_right)
                {
                    b_getKey = false;
                    b_right = false;
                    b_comboOK = false;
                }
            }
        }
    }

    /// <summary>
    /// Grades the press by cutting a z span into three zones sized by the level's percentages,
    /// reports the grade to the icon and upwards, and returns false for Early or Late. The zone
    /// sums assume z increases from Start through Icon to End.
    /// </summary>
    public virtual bool KeyPressed()
    {
        float start;
        start = default(float);
        float final;
        final = default(float);
        int[] offsetleft = null;
        string[] leftways = new string[]{"Perfect", "Good", "Early"};
        string[] rightways = new string[]{"Perfect", "Good", "Late"};
        bool isOK = true;
        float f_length;
        f_length = default(float);
        bool found = true;
        int i;
        i = default(int);
        int _switch = i_level;
        // Each level's percentages add up to 100. Moving up a level shrinks the zone next to the
        // icon (Perfect) from 50 to 20 and widens the outer one (Early or Late) from 20 to 50.
        if (_switch == 1)
        {
            offsetleft = new int[]{50, 30, 20};
        }
        else if (_switch == 2)
        {
            offsetleft = new int[]{40, 30, 30};
        }
        else if (_switch == 3)
        {
            offsetleft = new int[]{30, 30, 40};
        }
        else if (_switch == 4)
        {
            offsetleft = new int[]{25, 30, 45};
        }
        else if (_switch == 5)
        {
            offsetleft = new int[]{20, 30, 50};
        }
        tr_start = tr_parent.Find("Start");
        tr_end = tr_parent.Find("End");
        // Before the icon, the Start-to-Icon span is cut into hundredths and scanned from Start
        // outermost zone first, so index 2 (Early) lies at Start and index 0 (Perfect) at the
        // icon. For example, with level 1, Start at z 0, Icon at 100 and the marker at 75, the
        // zones [0,20] and [20,50] miss and [50,100] hits, giving i = 0, Perfect and code 2 - 0 =
        // 2.
        if (!(tr_icon.position.z < go_pull.transform.position.z))
        {
            f_length = (tr_icon.position.z - tr_start.position.z) / 100;
            i = offsetleft.Length - 1;
            start = tr_start.position.z;
            final = tr_start.position.z + f_length * offsetleft[i];
            while (found && i >= 0)
            {
                if (!(go_pull.transform.position.z < start))
                {
                    if (!(go_pull.transform.position.z > final))
                    {
                        found = false;
                        // Clearing found ends the loop with i left on the matched zone.
                        continue;
                    }
                }
                i--;
                start = final;
                if (i >= 0) final += f_length * offsetleft[i];
            }
            // A marker outside every zone is graded Early.
            if (i < 0) i = offsetleft.Length - 1;
            tr_icon.SendMessage("PressKey", leftways[i]);
            SendMessageUpwards("BonusCount", leftways[i]);
            // Early-side codes: Perfect 2, Good 1, Early 0.
            SendMessageUpwards("IncSuccessKey", 2 - i);
            if (i == 2 || i < 0) isOK = false;
        }
        // This test is the exact complement of the one above, so only one branch runs; after the
        // icon, zones run from the icon towards End, Perfect first.
        if (!(tr_icon.position.z >= go_pull.transform.position.z))
        {
            f_length = (tr_end.position.z - tr_icon.position.z) / 100;
            i = 0;
            start = tr_icon.position.z;
            final = tr_icon.position.z + f_length * offsetleft[i];
            while (found && i < offsetleft.Length)
            {
                if (!(go_pull.transform.position.z < start))
                {
                    if (!(go_pull.transform.position.z > final))
                    {
                        found = false;
                        continue;
                    }
                }
                i++;
                start = final;
                if (i < offsetleft.Length) final += f_length * offsetleft[i];
            }
            // A marker past every zone is graded Late.
            if (i == offsetleft.Length) i = offsetleft.Length - 1;
            tr_icon.SendMessage("PressKey", rightways[i]);
            SendMessageUpwards("BonusCount", rightways[i]);
            // Late-side codes: Perfect 3, Good 4, Late 5, next to 6 for a wrong direction.
            SendMessageUpwards("IncSuccessKey", i + 3);
            if (i >= 2) isOK = false;
        }
        return isOK;
    }

    /// <summary>
    /// Reports success only if no input or expired window has failed the combo.
    /// </summary>
    public virtual void ComboEnd()
    {
        if (b_comboOK) SendMessageUpwards("IncSuccessCombo");
    }
}
