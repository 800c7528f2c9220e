/// <summary>
/// Two states of the game: loading and playing.
/// </summary>
public enum GameState
{
	LOADING,
	GAME
}
