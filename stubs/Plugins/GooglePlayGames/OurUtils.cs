// Stand-in of Google Play Games' utilities namespace (GooglePlayGames.OurUtils.Logger): the game only
// imports the namespace; nothing of it is called.
namespace GooglePlayGames.OurUtils
{
	public static partial class Logger
	{
	}
}
