using UnityEngine;

public class Align : MonoBehaviour {
    public Transform tr_front;
    public Transform tr_rear;

    private Transform tr;

    private void Start () {
	    tr = transform;
    }

    private void Update () {
        // Sits halfway between the two points; front at z=4 and rear at z=0 puts this at z=2.
        tr.position = (tr_front.position + tr_rear.position)/2f;

        // matches up the rotation of this transform with
        // the direction between frontTrans and rearTrans
        Vector3 dir = tr_rear.position - tr_front.position;
        tr.rotation = Quaternion.LookRotation(dir);

        // aim upward-facing Y axis 'up'
        tr.LookAt(tr_front, tr.up);
    }
}
