/// <summary>
/// Static message prefixes for error text, each ending in a colon and a space so a detail can
/// follow.
/// </summary>
public class Errors
{
    public static string INNER_PARAMETERS_IS = "Inner parameter is: ";
    public static string POOL_NOT_CONTAINED_PREFAB = "PoolNotContainedPrefab: ";
    public static string POOL_NOT_CONTAINED_SPRITE = "PoolNotContainedSprite: ";
    public static string POOL_NOT_CONTAINED_AUDIO = "PoolNotContainedAudio: ";
}
