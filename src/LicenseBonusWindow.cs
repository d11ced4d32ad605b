using UnityEngine;

/// <summary>
/// Shows the bonus car of the current licence, with its sound. Opening and closing go through a
/// MenuTree when one is on the object, otherwise the object is toggled.
/// </summary>
public class LicenseBonusWindow : MonoBehaviour {

	[SerializeField] UILabel vehicleName;
	[SerializeField] UISprite vehicleImg;

	MenuTree m_menuTree;
	MenuTree menuTree { get {
		if (m_menuTree == null) { m_menuTree = GetComponent<MenuTree> (); }
			return m_menuTree;
		} }

	public void Hide () {
		AudioController.Instance.BonusCarUnlocked (false);
		gameObject.SetActive (false);
	}

	public void Open () {
		LicenseBonusCar bonusCar = GameManager.Instance.currentLicense.bonusVehicle.GetComponent<LicenseBonusCar> ();
		vehicleName.text = bonusCar.GetVehicleName ();
		vehicleImg.atlas = bonusCar.vehicleObj.vehicle.menuAtlas;
		vehicleImg.spriteName = bonusCar.vehicleObj.vehicle.menuSpriteName;

		if (menuTree == null)
			gameObject.SetActive (true);
		else menuTree.Open (false);

		AudioController.Instance.BonusCarUnlocked (true);
	}

	public void Close () {
		if (!gameObject.activeSelf) return;

		AudioController.Instance.BonusCarUnlocked (false);

		if (menuTree == null)
			gameObject.SetActive (false);
		else menuTree.Close (true);
	}
}
