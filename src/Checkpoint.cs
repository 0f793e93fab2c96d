/*
 * Trigger that reports cars entering it. For the player's car a checkpoint fires once, until
 * ResetTrigger, and tells both the parent and the car, while the finish line tells the parent on
 * every entry. AI cars only advance their own checkpoint count, with no latch.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	
	public CheckpointType checkpointType;
	
	private bool isTriggered = false;
	
	private void OnTriggerEnter(Collider other) {
		// isTriggered is set only for checkpoints, so the finish-line branch never latches.
		if (other.gameObject.tag == "CarCollider" && !isTriggered) {
			if (checkpointType == CheckpointType.Checkpoint) {
				transform.parent.SendMessage("CheckpointTriggered");
				other.gameObject.SendMessageUpwards("ReachCheckpoint", transform);
				isTriggered = true;
			} else if(checkpointType == CheckpointType.FinishLine) {
				transform.parent.SendMessage("FinishLineTriggered");
			}
		} else if (other.gameObject.tag == "CarColliderAI") {
			if(checkpointType == CheckpointType.Checkpoint) other.gameObject.SendMessageUpwards("ReachCheckpoint", transform);
		}
	}
	
	public void ResetTrigger() {
		isTriggered = false;
	}
	
}
