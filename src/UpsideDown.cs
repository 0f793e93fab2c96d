/*
 * Treats contact of this trigger with a Road-tagged collider as the car lying upside down and
 * hides the shadow. If contact lasts three seconds, it calls GameController.ResetCar and shows the
 * shadow again.
 */
using UnityEngine;

public class UpsideDown : MonoBehaviour {
    public GameObject shadow;

    private bool upsideDown;
    private float timer;

	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other) {
        if(other.gameObject.tag == "Road") {
            upsideDown = true;
            timer = 3f;
            shadow.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other) {
        if(other.gameObject.tag == "Road") {
            upsideDown = false;
            timer = 0f;

            shadow.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // The countdown stops after one reset, so another reset needs a fresh trigger entry.
        if(upsideDown) {
            timer -= Time.deltaTime;

            if(timer < 0f) {
                timer = 0f;
                upsideDown = false;
                GameObject.FindGameObjectWithTag("MAIN").GetComponent<GameController>().ResetCar();

                shadow.SetActive(true);
            }
        }
	}
}
