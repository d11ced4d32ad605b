using UnityEngine;

/// <summary>
/// A friend from the game service, kept by user id; photo stays null until it is loaded.
/// </summary>
public partial class ServiceFriend {
	public Texture2D photo;
}
