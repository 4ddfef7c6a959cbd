// Stand-in for the Facebook SDK's FB, written from the game's callers: the player is not logged in.
public static class FB
{
	public static bool IsLoggedIn { get { return false; } }
}
