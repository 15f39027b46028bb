/*
 * Handles mouse and trigger events on one horse body part and reports them to handler methods on
 * this GameObject or its parents, using SendMessageUpwards. It also keeps a single hoof-dust
 * particle object, created on first use and moved to this part on each call. It picks which effect
 * that object emits from profile.currentBuilding and the season set through SetParticleSeason. A
 * per-part flag, set through SetItemDragFlag, decides whether hovering reports item dragging; for
 * the four foot bones, only one foot at a time is enabled.
 */
using System;

[Serializable]
public class horseClick : UnityEngine.MonoBehaviour
{
    private string s_season;
    private bool b_itemDragEnabled;
    private UnityEngine.GameObject go_hoofParticle;
    private UnityEngine.Transform tr_hoofParticle;
    private UnityEngine.Transform tr_this;

    public horseClick()
    {
        // Dragging stays enabled until SetItemDragFlag changes it.
        this.b_itemDragEnabled = true;
    }

    public virtual void Awake()
    {
        // Cached once, before any other callback, so SetParticle can read the position.
        this.tr_this = ((UnityEngine.Component) this).transform;
    }

    /// <summary>
    /// Fires only if this GameObject has a collider. It sends the drop-particle request with this
    /// transform first, then the touch event with the part's name.
    /// </summary>
    public virtual void OnMouseDown()
    {
        ((UnityEngine.Component) this).SendMessageUpwards("ItemDropParticle", ((UnityEngine.Component) this).transform);
        ((UnityEngine.Component) this).SendMessageUpwards("HorseTouch", ((UnityEngine.Object) this).name);
    }

    public virtual void OnMouseOver()
    {
        // OnMouseOver runs every frame while the cursor is over the collider. The message carries
        // a string array of the part name and this frame's deltaTime as text, for example "0.016".
        if (this.b_itemDragEnabled)
            ((UnityEngine.Component) this).SendMessageUpwards("HorseItemDrag", new System.String[]{((UnityEngine.Object) this).name, Boo.Lang.Runtime.RuntimeServices.op_Addition(System.String.Empty, UnityEngine.Time.deltaTime)});
    }

    /// <summary>
    /// Tells listeners the hover has ended, whatever the drag flag is set to.
    /// </summary>
    public virtual void OnMouseExit()
    {
        ((UnityEngine.Component) this).SendMessageUpwards("HorseItemDragOver");
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // Any collider entering the trigger plays the attached AudioSource, if there is one.
        if (((UnityEngine.Component) this).audio != (UnityEngine.Object) null)
            ((UnityEngine.Component) this).audio.Play();
    }

    public virtual void SetParticleSeason(System.String as_season)
    {
        // Stays null until set. SetParticle forwards it unchanged as the emit argument.
        this.s_season = as_season;
    }

    public virtual void SetParticle(object ago_particle)
    {
        // A null particle argument does nothing, not even a reposition.
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator((object) ago_particle, (object) null))
        {
            // The prefab is instantiated only on the first call, at this part's x and z with y set
            // to 0. Later calls reuse the same instance and ignore the argument's identity.
            if (this.go_hoofParticle == (UnityEngine.Object) null)
            {
                object obj = ago_particle;
                if (!(ago_particle is UnityEngine.Object))
                    obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Object));
                object obj2 = UnityEngine.Object.Instantiate((UnityEngine.Object) obj, new UnityEngine.Vector3(this.tr_this.position.x, (float) 0, this.tr_this.position.z), UnityEngine.Quaternion.identity);
                if (!(obj2 is UnityEngine.GameObject))
                    obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(UnityEngine.GameObject));
                this.go_hoofParticle = (UnityEngine.GameObject) obj2;
                this.tr_hoofParticle = this.go_hoofParticle.transform;
            }
            // Moves the particle object to this part's full position on every call, including
            // height.
            this.tr_hoofParticle.position = this.tr_this.position;
            // In these three buildings the message asks for "Inside". Elsewhere it passes the
            // stored season; horseParticle.Emit treats "Winter" as snow, "Inside" as indoor and
            // any other value as sand.
            if (profile.currentBuilding == "Blacksmith" || profile.currentBuilding == "Granary" || profile.currentBuilding == "Stable")
                this.go_hoofParticle.SendMessage("Emit", "Inside");
            else
                this.go_hoofParticle.SendMessage("Emit", this.s_season);
        }
    }

    public virtual void SetItemDragFlag(int ai_value)
    {
        // Each foot bone is enabled for one value: LFootBone2 for 0, BLFootBone2 for 1, RFootBone2
        // for 2, BRFootBone2 for 3. For example, 2 enables only RFootBone2 among the four. A name
        // ending in FootBone2 that is none of these keeps its current flag, and any other part is
        // always enabled.
        if (((UnityEngine.Object) this).name.EndsWith("FootBone2"))
        {
            System.String str = ((UnityEngine.Object) this).name;
            if (str == "LFootBone2")
                if (ai_value == 0)
                    this.b_itemDragEnabled = true;
                else
                    this.b_itemDragEnabled = false;
            else if (str == "RFootBone2")
                if (ai_value == 2)
                    this.b_itemDragEnabled = true;
                else
                    this.b_itemDragEnabled = false;
            else if (str == "BLFootBone2")
                if (ai_value == 1)
                    this.b_itemDragEnabled = true;
                else
                    this.b_itemDragEnabled = false;
            else if (str == "BRFootBone2")
                if (ai_value == 3)
                    this.b_itemDragEnabled = true;
                else
                    this.b_itemDragEnabled = false;
        }
        else
            this.b_itemDragEnabled = true;
    }

    public virtual void Main()
    {
    }
}
