/// <summary>
/// Exposes the current touch data and a Process step.
/// </summary>
public interface IInputTouchProvider
{
	InputTouchData touch_data { get; }
	void Process();
}
