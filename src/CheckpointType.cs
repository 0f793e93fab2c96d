/// <summary>
/// Tells a trigger apart as an ordinary checkpoint or the finish line.
/// </summary>
public enum CheckpointType {
	Checkpoint,
	FinishLine
}
