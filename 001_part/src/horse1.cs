/*
 * Sets up a horse model's legacy animation clips and lets keyboard keys trigger head poses, a trot
 * and a walk blend. Start runs first and makes every clip loop on layer 0. It then moves each clip
 * whose name starts with "HeadPose" to layer i_layer and limits it to the "Neck" bone, so a pose
 * moves only the neck while body clips keep playing underneath. Update reads the keys each frame
 * and starts crossfades or blends by clip name, so it depends on Start having set up the layers.
 */
using System;

[Serializable]
public class horse1 : UnityEngine.MonoBehaviour
{
    private UnityEngine.GameObject prof;
    private profile properties;
    private UnityScript.Lang.Array s_horseProperties;
    private UnityEngine.GameObject go_mesh;
    private string[] s_idles;
    private string[] s_groundIdles;
    private int[] i_animChance;
    private bool b_coltDown;
    private string s_animation;
    private string s_animationOld;
    private string s_animationNext;
    private bool b_idle;
    private int i_headPoseIdx;
    private float f_deltaTime;
    private bool b_shopActive;
    private float f_crossFadeTime;
    private UnityEngine.AnimationState headPose1;
    private UnityEngine.Transform t_neck;
    private UnityEngine.GameObject go_careingParticle;
    private UnityEngine.GameObject go_careingBadParticle;
    private UnityEngine.GameObject go_camera;
    private UnityEngine.GameObject go_healingParticle;
    private bool b_healing;
    private int i_careingAnimID;
    private bool b_badCareing;
    /// <summary>
    /// Layer given to head-pose clips in Start; the constructor sets it to 1. Unity gives higher
    /// layers priority over layer 0, so the head pose overrides the neck motion of the base clips.
    /// </summary>
    public int i_layer;
    public float f_value;

    public horse1()
    {
        this.s_horseProperties = new UnityScript.Lang.Array();
        this.s_idles = new System.String[]{"Idle1", "Idle2", "Idle3", "Idle4", "IdleEat1", "IdleDrink1"};
        this.s_groundIdles = new System.String[]{"IdleGround1", "IdleGround2", "IdleGround3"};
        this.s_animationNext = System.String.Empty;
        this.b_idle = true;
        this.i_layer = 1;
    }

    public virtual void Start()
    {
        // GameObject.Find searches the whole scene by name and returns the first active match, not
        // necessarily a child of this horse. If nothing matches, reading .transform throws.
        this.t_neck = UnityEngine.GameObject.Find("Neck").transform;
        // Walks every AnimationState of the Animation component on this GameObject.
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(((UnityEngine.Component) this).animation);
        while (enumerator.MoveNext())
        {
            object obj = enumerator.Current;
            if (!(obj is UnityEngine.AnimationState))
                obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.AnimationState));
            UnityEngine.AnimationState animState = (UnityEngine.AnimationState) obj;
            animState.layer = 0;
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, animState);
            // Looping clips repeat until another crossfade or blend replaces them.
            animState.wrapMode = UnityEngine.WrapMode.Loop;
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, animState);
            // AddMixingTransform restricts the clip to the neck transform and its children, so the
            // rest of the skeleton keeps following the layer-0 clips.
            if (animState.name.StartsWith("HeadPose"))
            {
                animState.layer = this.i_layer;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, animState);
                animState.AddMixingTransform(this.t_neck);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, animState);
            }
        }
    }

    public virtual void Update()
    {
        // HeadPose1 is on layer 1 only for the CrossFadeQueued call and is set back to layer 0
        // right after. Keys 2 to 9 leave their clips on the layer Start gave them.
        if (UnityEngine.Input.GetKeyDown("1"))
        {
            ((UnityEngine.Component) this).animation["HeadPose1"].layer = 1;
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose1", 0.3f, UnityEngine.QueueMode.PlayNow);
            ((UnityEngine.Component) this).animation["HeadPose1"].layer = 0;
        }
        // With QueueMode.PlayNow, CrossFadeQueued starts the clip at once and fades it in over 0.3
        // seconds, instead of waiting for the current clip to end.
        if (UnityEngine.Input.GetKeyDown("2"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose2", 0.3f, UnityEngine.QueueMode.PlayNow);
        if (UnityEngine.Input.GetKeyDown("3"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose3", 0.3f, UnityEngine.QueueMode.PlayNow);
        if (UnityEngine.Input.GetKeyDown("4"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose4", 0.3f, UnityEngine.QueueMode.PlayNow);
        if (UnityEngine.Input.GetKeyDown("5"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose5", 0.3f, UnityEngine.QueueMode.PlayNow);
        if (UnityEngine.Input.GetKeyDown("6"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose6", 0.3f, UnityEngine.QueueMode.PlayNow);
        if (UnityEngine.Input.GetKeyDown("7"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose7", 0.3f, UnityEngine.QueueMode.PlayNow);
        if (UnityEngine.Input.GetKeyDown("8"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose8", 0.3f, UnityEngine.QueueMode.PlayNow);
        if (UnityEngine.Input.GetKeyDown("9"))
            ((UnityEngine.Component) this).animation.CrossFadeQueued("HeadPose9", 0.3f, UnityEngine.QueueMode.PlayNow);
        // CrossFade fades Trot1 in over 0.3 seconds and fades out the other clips on its layer.
        if (UnityEngine.Input.GetKeyDown("0"))
            ((UnityEngine.Component) this).animation.CrossFade("Trot1", 0.3f);
        // Blend moves Walk1's weight toward 0.5 over 0.5 seconds without stopping other clips, so
        // the walk mixes with whatever is playing. Key "q" blends the same clip back to weight 0
        // over 0.5 seconds.
        if (UnityEngine.Input.GetKeyDown("w"))
            ((UnityEngine.Component) this).animation.Blend("Walk1", 0.5f, 0.5f);
        if (UnityEngine.Input.GetKeyDown("q"))
            ((UnityEngine.Component) this).animation.Blend("Walk1", (float) 0, 0.5f);
    }

    public virtual void Main()
    {
    }
}
