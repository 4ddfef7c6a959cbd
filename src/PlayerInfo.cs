/// <summary>
/// The signed-in player's Facebook details; empty while nobody is signed in.
/// </summary>
public static class PlayerInfo {

	public static string FacebookId = string.Empty;
	public static byte[] ProfilePic;
}
