/*
 * Tracks a car's progress through an ordered checkpoint list and turns it into a ranking score.
 * ReachCheckpoint advances only when the expected next checkpoint is hit. Distance gives a number
 * that is lower the nearer the car is to finishing. SetPosition passes the rank to the GUI and
 * GameController only for the Player-tagged car.
 */
using UnityEngine;

public class CarPosition : MonoBehaviour {
	
	public Transform[] checkpoints;
	public int curCheckpointNum = 0;
	
	private GameController gameCtrl;
	private GUIController guiCtrl;
	
	private Transform myTransform;
	
	private void Awake () {
		GameObject mainObj = GameObject.FindGameObjectWithTag("MAIN");
		gameCtrl = mainObj.GetComponent<GameController>();
		guiCtrl = mainObj.GetComponent<GUIController>();
		myTransform = transform;
	}
	
	public void ReachCheckpoint(Transform checkpoint) {
		// A checkpoint hit out of order is ignored, so skipping one stalls progress until it is
		// reached.
		if (curCheckpointNum < checkpoints.Length) if(checkpoints[curCheckpointNum] == checkpoint) {
			curCheckpointNum++;
		}
	}
	
	public float Distance() {
		float d = 0f;
		if (curCheckpointNum < checkpoints.Length) {
			d = (checkpoints[curCheckpointNum].position - myTransform.position).magnitude;
			// Checkpoints left dominate, and the scaled distance only breaks ties. Example: 10
			// checkpoints, 3 passed, 200 units to the next gives 7 + 0.02 = 7.02. Once all are
			// passed the result is 0.
			d = d * 0.0001f + (checkpoints.Length - curCheckpointNum);
		}
		return d;
	}
	
	public void SetPosition(int pos, int count) {
		if (gameObject.tag == "Player") {
			guiCtrl.ShowPos(pos + " /" + count);
			gameCtrl.SetPlayerPos(pos);
		}
	}
	
	public void LookAtCheckpoint() {
		if (curCheckpointNum < checkpoints.Length)
			myTransform.LookAt( checkpoints[curCheckpointNum].position );
	}
	
}
