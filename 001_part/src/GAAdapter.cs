using System;

[System.Serializable]
public class GAAdapter : UnityEngine.MonoBehaviour
{
    public GAAdapter() { }
    
    public virtual void Start()
    {
        // Stores this component's GameObject in the shared go_GAadapter field when Unity starts
        // it.
        @global.go_GAadapter = gameObject;
    }
    
    public virtual void Main()
    {
    }
}
