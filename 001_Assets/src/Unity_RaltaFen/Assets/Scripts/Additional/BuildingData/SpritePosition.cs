/// <summary>
/// Mutable float x, y pair with no behaviour.
/// </summary>
public class SpritePosition {
	public float x { get; set; }
	public float y { get; set; }
}
