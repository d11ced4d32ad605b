using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Server data summary.
/// </summary>
[System.Serializable]
public class GameDataSummary {
	/// <summary>
	/// Stored as long here, though UserFinance.money is int.
	/// </summary>
	public long money;
	public int gold;
	public int vehicleCount;
	public string licenses;
	public int eventCount;
	public bool isDifferent;
	public long last_sync;

	public GameDataSummary() {
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="GameDataSummary"/> class.
	/// </summary>
	/// <param name="m_money">User's game money.</param>
	/// <param name="m_gold">User's gold money.</param>
	/// <param name="m_vehicleCount">Count of user's vehicles.</param>
	/// <param name="m_licenses">User's completed licenses.</param>
	/// <param name="m_eventCount">User's completed event count.</param>
	/// <param name="m_isDifferent">If true, user data is different than the local data.</param>
	public GameDataSummary(long m_money, int m_gold, int m_vehicleCount, string m_licenses, int m_eventCount, bool m_isDifferent, long m_last_sync) {
		this.money			= m_money;
		this.gold			= m_gold;
		this.vehicleCount 	= m_vehicleCount;
		this.licenses 		= m_licenses;
		this.eventCount		= m_eventCount;
		this.isDifferent	= m_isDifferent;
		this.last_sync		= m_last_sync;
	}

	/// <summary>
	/// Fills every field from a remote user; the caller must pass one with finance, inventory,
	/// events and profile set.
	/// </summary>
	public void FromRemoteUser(RemoteUser user){
		this.money 			= user.finance.money;
		this.gold			= user.finance.gold;
		this.vehicleCount 	= user.vehicleInventory.vehicles.Count;
		this.eventCount		= user.events.Count;
		this.isDifferent	= user.isDifferent;
		this.last_sync		= user.profile.last_sync;

		// When the user has no licenses, the licenses string is left empty.
		this.licenses = string.Empty;
		if (user.userLicenses.Count > 0) {
			List<string> completedLicenses = new List<string>();
			foreach(KeyValuePair<VehicleClass, UserLicense> entry in user.userLicenses){
				if (entry.Value.completed) {
					// Licenses the database cannot find are silently left out.
					License lic = GameManager.Instance.licenseDB.FindLicense(entry.Key);
					if (lic != null) {
						completedLicenses.Add(lic.licenseName);
					}
				}
			}

			string[] cLic = new string[completedLicenses.Count];
			for (int i = 0; i < completedLicenses.Count; i++) {
				cLic[i] = completedLicenses[i];
			}

			// Gives completed license names comma-separated, for example "A, B".
			this.licenses = Custom.Implode(cLic, ", ");

			//Clear
			completedLicenses = null;
		}
	}
}
