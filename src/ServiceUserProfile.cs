/*
 * Player profile from a social sign-in service; strings start null, service NONE.
 */
using UnityEngine;

public class ServiceUserProfile {
	public string playerId = null;
	public string email = null;
	public string username = null;
	public string displayName = null;
	public SocialMediaName media = SocialMediaName.NONE;
}
