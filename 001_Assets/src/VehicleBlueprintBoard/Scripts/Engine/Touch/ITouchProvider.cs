/// <summary>
/// Exposes the current touch data and a Process step.
/// </summary>
public interface ITouchProvider
{
	TouchData currentTouchData { get; }
	void Process();
}
