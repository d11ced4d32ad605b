/*
 * Shows one career event: its track name and image, the vehicle level it needs, and its lock and
 * completion state. A click starts that event and opens the garage.
 */
using UnityEngine;

public class EventNode : MonoBehaviour {
	[SerializeField]
	UILabel title;
	[SerializeField]
	UISprite img;

	[SerializeField]
	UIWidget body;

	[SerializeField]
	GameObject locked;

	[SerializeField]
	UILabel vehicleLevel;

	[SerializeField]
	GameObject race;

	[SerializeField]
	GameObject eventSuccess;

	bool isLocked;

	CareerEvent careerEvent;

	string sceneName;

	public void Set (CareerEvent m_event){
		careerEvent = m_event;
		// The track is found by its scene name; with no match the node is hidden and stays blank.
		Track track = GameManager.Instance.FindTrackByName(careerEvent.levelValues.sceneName);
		if (track == null) {
			gameObject.SetActive (false);
			return;
		}
		title.text = track.trackName;
		img.atlas = track.menuAtlas;
		img.spriteName = track.menuSpriteName;
		vehicleLevel.text = string.Format("{0}", careerEvent.vehicleLevel);
		race.SetActive (true);

		isLocked = false;
		// Locked only if a previous event exists and is incomplete, so the first event is always
		// open.
		CareerEvent ce = MenuManager.Instance.selectedSeason.GetPrevEvent(careerEvent.id);
		if (ce != null) {
			isLocked = !ce.completed;
		}

		locked.SetActive(isLocked);
		body.alpha = isLocked? 0.3f : 1f;

		// Locked nodes fade to 0.3 alpha with no success mark; open incomplete ones pulse the race
		// marker and completed ones show success instead.
		if (isLocked) {
			eventSuccess.SetActive(false);
		} else {
			bool completed = careerEvent.completed;
			eventSuccess.SetActive(completed);
			if(!completed){
				race.SetActive(true);
				race.GetComponent<ScaleTweener>().Tween(false);
			} else {
				race.SetActive(false);
			}
		}
	}

	void OnClick(){
		if (isLocked) {
			return;
		}
		GameManager.Instance.CreateCareerGame(careerEvent);
		// Records the vehicle level required by the event before the garage loads.
		MenuManager.Instance.neededVehicleLevel = careerEvent.vehicleLevel;
		MenuManager.Instance.LoadGarage();
	}
}
