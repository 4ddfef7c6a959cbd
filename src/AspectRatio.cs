/// <summary>
/// Enumerates aspect ratios; AspectOthers, with value zero, stands for any ratio not listed.
/// </summary>
public enum AspectRatio
{
	/// <summary>
	/// Each value joins the digits of both sides, so 16:9 gives 169.
	/// </summary>
	Aspect3By4 = 34, Aspect4By3 = 43,
	Aspect4By5 = 45, Aspect5By4 = 54,
	Aspect3By5 = 35, Aspect5By3 = 53,
	Aspect9By16 = 916, Aspect16By9 = 169,
	Aspect10By16 = 1016, Aspect16By10 = 1610,
	Aspect2By3 = 23, Aspect3By2 = 32,
	Aspect15By25 = 1525, Aspect25By15 = 2515,
	AspectCustom1024x600 = 1024600,
	AspectCustom800x480 = 800480,
	AspectOthers = 0
}
