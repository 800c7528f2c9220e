/// <summary>
/// Stages of a timed item; TimeActionHandler sets READY when a timer completes.
/// </summary>
public enum TimeActionState
{
	PLACING,
	IN_PROGRESS,
	READY,
	BUILT,
	MOVING
}
