/*
 * Shows and buys the next upgrade of the garage's current vehicle. OnEnable reads the last upgrade
 * index; if another upgrade exists, it stores that spec and shows its price, and otherwise it
 * hands control back to GarageBase.DecideButton. OnClick reads the index again and asks
 * GameManager to apply level lastLevel + 1 at the stored price.
 */
using UnityEngine;
using System.Collections;

public class GarageAcceptUpgradeButton : MonoBehaviour {
    [SerializeField]
    UILabel priceLabel;

    VehicleSpec upgradeSpec;
    Vehicle currentVehicle;
    int lastLevel;

    void OnEnable() {
        currentVehicle = GarageBase.Instance.currentVehicle;
        lastLevel = GameManager.Instance.GetUserVehicleLastUpgradeInd(currentVehicle.vehicleId);

        int nextLevel = lastLevel + 1;

        // For example, with 4 upgrades and lastLevel 2, index 3 is shown; with lastLevel 3 no
        // further upgrade exists and DecideButton is called.
        if (lastLevel < currentVehicle.upgrades.Length - 1) {
            upgradeSpec = currentVehicle.upgrades[nextLevel];
            priceLabel.text = Custom.ToCurrency(upgradeSpec.price);
        } else {
            GarageBase.Instance.DecideButton();
        }
    }

    /// <summary>
    /// The level index is read again at click time; the price comes from the upgradeSpec set in
    /// OnEnable, which runs again after an upgrade so the next one shows and charges its own price.
    /// </summary>
    void OnClick() {
        if (GarageBase.Instance.canUpgrade) {
            // The upgradeTut key is saved on the first click made while upgrading is allowed,
            // whether or not the purchase then succeeds.
            if (!ES2.Exists("upgradeTut")) {
                ES2.Save(true, "upgradeTut");
            }

            currentVehicle = GarageBase.Instance.currentVehicle;
            lastLevel = GameManager.Instance.GetUserVehicleLastUpgradeInd(currentVehicle.vehicleId);
            Debug.Log(lastLevel + " idii");

            if (GameManager.Instance.UpgradeVehicle(currentVehicle.vehicleId, lastLevel + 1, upgradeSpec.price, upgradeSpec.priceType)) {
                GarageBase.Instance.DecideButton();
                GarageBase.Instance.ShowFxUpgrade(true);

                try {
                    // Any exception from the Firebase call is swallowed, so the OnEnable refresh
                    // below still runs.
                    FirebaseManager.Instance.VehicleUpgraded(currentVehicle.vehicleId, currentVehicle.level, upgradeSpec.price);
                } catch {
                }
                OnEnable();
            } else {
                TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "Insufficient funds");
                // After the funds warning, ParanYok waits one second and then opens the store.
                StartCoroutine(ParanYok());
            }
        } else {
            GarageBase.Instance.DecideButton();
        }
    }

    IEnumerator ParanYok() {
        yield return Yielders.Get(1f);
        MenuManager.Instance.GoToStore();
    }

}
