// Stand-in for AutoCam, the outside camera rig script: it follows the target it is given. No camera
// is drawn.
using UnityEngine;

public class AutoCam : MonoBehaviour
{
    public Transform target;

    public void SetTarget(Transform newTransform)
    {
        target = newTransform;
    }

    void Update()
    {
        if (target) transform.position = target.position;
    }
}
