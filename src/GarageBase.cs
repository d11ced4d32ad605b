using UnityEngine;

/// <summary>
/// Singleton of the GarageAdditive scene. Each time the garage shows, it puts the player's current
/// vehicle on the turntable (SpinGarage) in its chosen paint (SetVehicleStyle) and sets the
/// upgrade button. The garage model is made once per vehicle and kept in Vehicle.garageObj.
/// </summary>
public class GarageBase : MonoBehaviour {
	public static GarageBase Instance;

	[SerializeField]
	SpinGarage spinGarage;

	[SerializeField]
	UIButton upgradeButton;

	[SerializeField]
	GameObject fxUpgrade;

	[HideInInspector]
	public Vehicle currentVehicle;

	/// <summary>
	/// True while the current vehicle has an upgrade after its last one.
	/// </summary>
	[HideInInspector]
	public bool canUpgrade;

	void Awake() {
		Instance = this;
	}

	void OnEnable() {
		ShowVehicle();
		DecideButton();
		ShowFxUpgrade(false);
	}

	void OnDestroy() {
		Instance = null;
	}

	/// <summary>
	/// Hides the model of the vehicle shown before, if the current vehicle has changed.
	/// </summary>
	void ShowVehicle() {
		Vehicle vehicle = GameManager.Instance.GetUserCurrentVehicleDetails();
		if (currentVehicle != null && currentVehicle != vehicle && currentVehicle.garageObj != null)
			currentVehicle.garageObj.SetActive(false);

		currentVehicle = vehicle;
		if (currentVehicle.garageObj == null) {
			currentVehicle.garageObj = Custom.CreateObject(currentVehicle.garagePrefab, spinGarage.transform);
			currentVehicle.vehicleStyleScript = currentVehicle.garageObj.GetComponent<SetVehicleStyle>();
		}
		currentVehicle.garageObj.SetActive(true);
		SetStyle();
	}

	/// <summary>
	/// A colour falls back to the vehicle's free colour, then to its first colour, as in the race.
	/// </summary>
	void SetStyle() {
		UserVehicle userVehicle = GameManager.Instance.GetUserCurrentVehicle();
		if (userVehicle.currentPaintStyle == VehiclePaintStyle.Sticker) {
			currentVehicle.vehicleStyleScript.SetStyle(currentVehicle.FindStyle(userVehicle.currentStyleId).mat);
			return;
		}

		VehicleColor color = currentVehicle.FindColor(userVehicle.currentStyleId);
		if (color == null)
			color = currentVehicle.FindColor(GameManager.Instance.FindFreeVehicleColor(currentVehicle.vehicleId));
		if (color == null)
			color = currentVehicle.colors[0];
		currentVehicle.vehicleStyleScript.SetColor(color.color, currentVehicle.defaultMaterial);
	}

	/// <summary>
	/// The upgrade button works only while a next upgrade exists.
	/// </summary>
	public void DecideButton() {
		int lastLevel = GameManager.Instance.GetUserVehicleLastUpgradeInd(currentVehicle.vehicleId);
		canUpgrade = lastLevel < currentVehicle.upgrades.Length - 1;
		upgradeButton.isEnabled = canUpgrade;
	}

	/// <summary>
	/// Showing restarts the effect, so every upgrade plays it again.
	/// </summary>
	public void ShowFxUpgrade(bool show) {
		fxUpgrade.SetActive(false);
		fxUpgrade.SetActive(show);
	}
}
