// Stand-in of Google Play Games' saved-game namespace (GooglePlayGames.BasicApi.SavedGame): the game only
// imports the namespace; nothing of it is called.
namespace GooglePlayGames.BasicApi.SavedGame
{
	public partial interface ISavedGameMetadata
	{
	}
}
