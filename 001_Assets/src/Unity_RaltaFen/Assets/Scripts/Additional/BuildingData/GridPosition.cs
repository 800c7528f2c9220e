/// <summary>
/// Mutable integer x, y pair with no behaviour.
/// </summary>
public class GridPosition {
	public int x { get; set; }
	public int y { get; set; }
}
