/*
 * Each physics step, casts a ray forward along local Z up to wideRayDistance. The material alpha
 * is set to 160 on a hit against raycastLayers and dropped to 100 after 12 misses in a row.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
    public LayerMask raycastLayers;
    public float wideRayDistance = 1f;

    int raycasted;

    void FixedUpdate() {
        FixedRaycasts();
    }

    void FixedRaycasts() {
        // AngleAxis with angle 0 is the identity rotation, so the ray simply points along local
        // forward.
        Vector3 direction = transform.TransformDirection(new Vector3(0f, 0f, 1f));
        Debug.DrawRay(transform.position, Quaternion.AngleAxis(0, transform.up) * direction * wideRayDistance, Color.white);
        RaycastHit hit;

        if(Physics.Raycast(transform.position, Quaternion.AngleAxis(0, transform.up) * direction, out hit, wideRayDistance, raycastLayers)) {
            Debug.DrawRay(transform.position, Quaternion.AngleAxis(0, transform.up) * direction * wideRayDistance, Color.red);
            GetComponent<Renderer>().material.SetColor("_Color", new Color32(255,255,255,160));
            raycasted = 0;
        } else {
            raycasted++;

            if(raycasted == 12) {
                GetComponent<Renderer>().material.SetColor("_Color", new Color32(255,255,255,100));
                raycasted = 0;
            }
        }
    }
}
