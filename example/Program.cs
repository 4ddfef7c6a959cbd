/// <summary>
/// The start: loads the Landing scene, then runs each command line argument in turn (see README).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start();
		foreach (string command in args)
			Host.Run(command);
	}
}
