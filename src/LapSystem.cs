using UnityEngine;

/// <summary>
/// Counts laps for the object whose children are the checkpoint, start and finish triggers. A lap
/// counts only after every plain checkpoint has been triggered.
/// </summary>
public class LapSystem : MonoBehaviour {
    //variable to remember how many waypoints there are and how many were triggered for checking if the player is in the right direction
    int checkpointsCount;
    int triggeredCheckpointsCount;
    //boolean value if all waypoints were triggered for a lap count (player have to pass all waypoints to start a new lap)
    bool allCheckpointsTriggered;
    int curLap;

    GameController gameCtrl;
    GUIController guiCtrl;

    void Start() {
        GameObject gameController = GameObject.FindGameObjectWithTag("MAIN");
        gameCtrl = gameController.GetComponent<GameController>();
        guiCtrl = gameController.GetComponent<GUIController>();

        //Let check the count of checkpoints there are on the level
        //Function works via at first level have to be set an Empty object which hold all Checkpoint, Finish line and Start line game objects
        foreach (Transform checkpoint in transform)
        {
            // Only children of type Checkpoint count, not start or finish lines, so the total is
            // what one lap has to pass.
            if(checkpoint.gameObject.GetComponent<Checkpoint>() && checkpoint.gameObject.GetComponent<Checkpoint>().checkpointType == CheckpointType.Checkpoint)
                checkpointsCount++;
        }

        curLap = 1;
        guiCtrl.ShowLap(curLap + " /" + gameCtrl.lapsCount);
    }

    void StartLineTriggered() {
    }

    void CheckpointTriggered() {
        triggeredCheckpointsCount++;
        if(triggeredCheckpointsCount == checkpointsCount)
            allCheckpointsTriggered = true;
    }

    void FinishLineTriggered() {
        // On the last lap a finish crossing ends the race instead of raising the lap. Crossings
        // before all checkpoints are triggered change nothing.
        if(allCheckpointsTriggered && curLap != gameCtrl.lapsCount) {
            curLap++;
            guiCtrl.ShowLap(curLap + " /" + gameCtrl.lapsCount);
            // Clearing the counter and each checkpoint's trigger makes the next lap require every
            // checkpoint again.
            ResetCheckpoints();
        } else if(allCheckpointsTriggered && curLap == gameCtrl.lapsCount) {
            gameCtrl.PlayerFinished();
        }        
    }

    void ResetCheckpoints() {
        allCheckpointsTriggered = false;
        triggeredCheckpointsCount = 0;
        Checkpoint[] checkpoints = GetComponentsInChildren<Checkpoint>();
        foreach(Checkpoint checkpoint in checkpoints) {
            if(checkpoint.checkpointType == CheckpointType.Checkpoint)
                checkpoint.ResetTrigger();
        }
    }
}
