/*
 * Watches a key marker against the NowObject transform and, once the marker's z falls below it,
 * reports the key to its ancestors and starts spinning an arrow. Start finds the arrow under the
 * sibling named Icon, tells Icon whether this marker is a start or an end, then polls Update_ on a
 * timer. Update_ fires once, cancels itself and hands the timer to Rotate, which keeps running
 * until the object is disabled.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class keyTick : UnityEngine.MonoBehaviour
{
    private Transform tr_pull;

    private Transform tr_this;

    private Transform tr_childArrow;

    private bool b_rotate;

    private float f_rotateValue;

    public bool b_last;

    private bool b_start;

    public keyTick()
    {
    }

    public virtual void Start()
    {
        tr_pull = GameObject.Find("NowObject").transform;
        tr_this = transform;
        f_rotateValue = 360;
        Transform trChild = default(Transform);
        // Start needs a sibling named Icon with at least one child, since tr_childArrow is used
        // right after this loop.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(tr_this.parent);
        while (enumerator.MoveNext())
        {
            object obj = enumerator.Current;
            if (!(obj is Transform))
            {
                obj = RuntimeServices.Coerce(obj, typeof(Transform));
            }
            trChild = (Transform)obj;
            if (((UnityEngine.Object)trChild).name == "Icon")
            {
                // Each child of Icon overwrites tr_childArrow, so the last child enumerated is the
                // one kept.
                IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(trChild);
                UnityRuntimeServices.Update(enumerator, trChild);
                while (enumerator2.MoveNext())
                {
                    object obj2 = enumerator2.Current;
                    object obj3 = obj2;
                    if (!(obj2 is Transform))
                    {
                        obj3 = RuntimeServices.Coerce(obj3, typeof(Transform));
                    }
                    tr_childArrow = (Transform)obj3;
                    UnityRuntimeServices.Update(enumerator2, obj2);
                }
            }
        }
        // Only an object named exactly Start is a start marker; any other name is treated as an
        // end marker, here and in the gizmo icon.
        b_start = ((UnityEngine.Object)this).name == "Start";
        if (b_start)
        {
            tr_childArrow.parent.gameObject.SendMessage("SetStart", transform);
        }
        else
        {
            tr_childArrow.parent.gameObject.SendMessage("SetEnd", transform);
        }
        InvokeRepeating("Update_", 0.03f, 0.03f);
    }

    public virtual void Update_()
    {
        // This fires when the marker has passed the pull object along z. The messages go to this
        // object and its ancestors, and none of them needs a receiver.
        if (tr_this.position.z < tr_pull.position.z)
        {
            SendMessageUpwards("WriteBlockName", ((UnityEngine.Object)gameObject.transform.parent.parent).name, SendMessageOptions.DontRequireReceiver);
            SendMessageUpwards("ShowKey", gameObject, SendMessageOptions.DontRequireReceiver);
            if (b_last)
            {
                SendMessageUpwards("ComboEnd", SendMessageOptions.DontRequireReceiver);
            }
            if (b_start)
            {
                tr_childArrow.parent.gameObject.SendMessage("StartColoring", tr_pull, SendMessageOptions.DontRequireReceiver);
            }
            CancelInvoke("Update_");
            InvokeRepeating("Rotate", 0.03f, 0.03f);
        }
    }

    public virtual void Rotate()
    {
        // Each call turns the arrow 360 × 0.03 = 10.8 degrees about y, so at the 0.03-second
        // repeat it makes about one turn per second.
        tr_childArrow.Rotate(UnityEngine.Vector3.up * f_rotateValue * 0.03f);
    }

    public virtual void OnDisable()
    {
        CancelInvoke("Rotate");
    }

    public virtual void OnDrawGizmos()
    {
        if (((UnityEngine.Object)this).name == "Start")
        {
            UnityEngine.Gizmos.DrawIcon(transform.position, "KeyStart.tif");
        }
        else
        {
            UnityEngine.Gizmos.DrawIcon(transform.position, "KeyEnd.tif");
        }
    }

    public virtual void Disable()
    {
        // A marker flagged b_last is never deactivated by this call.
        if (!b_last)
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
