// Stand-in of NGUI (Localization): the languages and the one in use; there is no dictionary, so Get
// answers the key. The start may set knownLanguages / language to match the game's data.
public static partial class Localization
{
	public static string[] knownLanguages { get; set; } = { "English" };
	public static string language { get; set; } = "English";

	public static string Get(string key)
	{
		return key;
	}
}
