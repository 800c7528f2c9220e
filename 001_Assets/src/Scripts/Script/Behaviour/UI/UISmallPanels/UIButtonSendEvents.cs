/// <summary>
/// Two values: a scale ping-pong and a method call.
/// </summary>
public enum UIButtonSendEvents
{
	SCALE_PINGPONG,
	CALL_METHOD
}
