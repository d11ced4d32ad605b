/*
 * Holds the player's account identity, device id and last sync time.
 */
using UnityEngine;


/// <summary>
/// User profile.
/// </summary>
[System.Serializable]
public class UserProfile {
	public long 	client_id;
	public string 	gs_id;
	public string 	gs_username;
	public string	display_name;
	public string 	email;
	public long 	last_sync;
	public string	device_id;

	/// <summary>
	/// Initializes a new instance of the <see cref="UserProfile"/> class.
	/// </summary>
	public UserProfile() {
		this.client_id 		= 0;
		this.gs_id 			= string.Empty;
		this.device_id 		= string.Empty;
		this.gs_username 	= string.Empty;
		this.email 			= string.Empty;
	}

	/// <summary>
	/// Copies every field from the given profile, including display_name and last_sync.
	/// </summary>
	public void Set(UserProfile _default){
		this.client_id 		= _default.client_id;
		this.gs_id 			= _default.gs_id;
		this.gs_username 	= _default.gs_username;
		this.display_name	= _default.display_name;
		this.email 			= _default.email;
		this.last_sync		= _default.last_sync;
		this.device_id		= _default.device_id;
	}

	/// <summary>
	/// Sets only the name and device id; all other fields keep their values.
	/// </summary>
	public void Create(string _displayName, string _deviceId){
		this.display_name 	= _displayName;
		this.device_id		= _deviceId;
	}
}
