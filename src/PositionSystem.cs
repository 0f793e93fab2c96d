/*
 * Every half second, ranks the player car and each rival by the value its CarPosition.Distance
 * returns, and tells each car its place through SetPosition. It also compares the player's value
 * between samples: when the value grows, Update runs a two-second countdown and then shows the
 * wrong-way indicator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PositionSystem : MonoBehaviour {
    float calcPosTime;
    List<float> dist = new List<float>();
    float distance;

    float wrongWayTime;
    bool isWrongWay;

    Transform[] car;
    float[] carDist;
    float playerDistanceToNearCheckpoint;

    int carCount;
    Transform playerCar;
    GameObject[] rivals;

    GameController gameCtrl;
    GUIController guiCtrl;

	void Awake () {
        GameObject gameController = GameObject.FindGameObjectWithTag("MAIN");

        gameCtrl = gameController.GetComponent<GameController>();
        guiCtrl = gameController.GetComponent<GUIController>();
    }

    void Start() {
        //Use this for initialization
        calcPosTime = 1f;
        playerCar = gameCtrl.GetPlayerCar();
        rivals = gameCtrl.rivals;

        // The player always takes slot 0 in car and carDist, and the rivals follow in array order.
        carCount = rivals.Length + 1;
        car = new Transform[carCount];
        carDist = new float[carCount];        
    }

	void Update () {
        //Update interval is 0.5 second
        calcPosTime -= Time.deltaTime;

        if(calcPosTime < 0f) {
            calcPosTime = 0.5f;
            StartCoroutine("CalcPositions");
        }

        // A wrongWayTime of 0 means the indicator is already shown. Only a sample where the value
        // did not grow sets the time back to 2 and hides the indicator.
        if(isWrongWay && wrongWayTime != 0f) {
            wrongWayTime -= Time.deltaTime;

            if(wrongWayTime < 0f) {
                guiCtrl.wrongWay.SetActive(true);
                isWrongWay = false;
                wrongWayTime = 0f;
            }
        }
	}

    IEnumerator CalcPositions() {
        //clear dist vector
        dist.Clear();
        int carNum = 0;        
        distance = playerCar.GetComponent<CarPosition>().Distance();

        dist.Add(distance);
        car[carNum] = playerCar;
        carDist[carNum] = distance;

        // A stored 0 skips the check, as on the first pass. Example: 50 then 55 sets isWrongWay,
        // while 55 then 40 clears it and restarts the two seconds.
        if(playerDistanceToNearCheckpoint != 0 && (playerDistanceToNearCheckpoint < distance)) {
            isWrongWay = true;
        } else {
            isWrongWay = false;
            wrongWayTime = 2f;
            guiCtrl.wrongWay.SetActive(false);
        }

        playerDistanceToNearCheckpoint = distance;
        carNum += 1;
        
        foreach(GameObject rival in rivals) {
            // Each rival is read one frame after the previous one, which spreads the GetComponent
            // and Distance calls over several frames.
            yield return null;

            distance = rival.GetComponent<CarPosition>().Distance();
            dist.Add(distance);
            car[carNum] = rival.transform;
            carDist[carNum] = distance;

            carNum += 1;
        }

        dist.Sort();
        yield return null;

        for(int pos = 0; pos < dist.Count; pos++) {
            for(int j = 0; j < carDist.Length; j++) {
                // Matches sorted distances back to cars by value; the smallest gets position 1.
                // Example: distances 30, 10, 20 give positions 3, 1, 2.
                // A matched car is taken out (distances are never negative), so equal ones each get a place.
                if(dist[pos] == carDist[j]) {
                    car[j].GetComponent<CarPosition>().SetPosition(pos + 1, car.Length);
                    carDist[j] = -1f;
                    break;
                }
            }            
        }
    }
}
