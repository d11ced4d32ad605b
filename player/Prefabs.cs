// The prefabs of the game, built once at the start and kept across scenes (prefab assets in Unity):
// the vehicles (player, AI, ghost and garage car, which data/ names as @PlayerCar, @AICar, @GhostCar,
// @GarageCar) and the list nodes the menu and level lists instantiate.
using System.Collections.Generic;
using UnityEngine;
using static Scenes;

public static class Prefabs
{
	public static GameObject SeasonNode, EventNode, RewardNode, AchievementNode, LeaderboardNode, ProductNode, NewGameNode, CourseButton;

	/// <summary>Builds every prefab; answers the vehicle prefabs by the names data/ uses.</summary>
	public static Dictionary<string, GameObject> Build()
	{
		SeasonNode = Prefab("SeasonNode", go =>
		{
			Add<BoxCollider>(go);
			Set(Add<SeasonNode>(go), "body", Add<UIWidget>(Obj("Body", go)));
			Add<ScaleTweener>(Obj("race", go));
			Set(go.GetComponent<SeasonNode>(), "race", go.transform.Find("race").GetComponent<ScaleTweener>());
		});
		EventNode = Prefab("EventNode", go =>
		{
			Add<BoxCollider>(go);
			Add<EventNode>(go);
			Add<ScaleTweener>(Obj("race", go));
		});
		RewardNode = Prefab("RewardNode", go =>
		{
			DailyRewardNode node = Add<DailyRewardNode>(go);
			Set(node, "claimButton", Button("ClaimButton", go, node.Claim, "CLAIM").gameObject);
			Label("LockedButton", go, "LOCKED");
			Set(node, "lockedButton", go.transform.Find("LockedButton").gameObject);
		});
		AchievementNode = Prefab("AchievementNode", go =>
		{
			Add<UIWidget>(go);
			Add<AchievementNode>(go);
		});
		LeaderboardNode = Prefab("LeaderboardNode", go =>
		{
			Add<BoxCollider>(go);
			Add<LeaderboardTrackNode>(go);
		});
		ProductNode = Prefab("ProductNode", go =>
		{
			Set(Add<StoreProductNode>(go), "discountObj", Label("Discount", go).gameObject);
			GameObject buy = Obj("BuyButton", go);
			Add<BoxCollider>(buy);
			Add<UIButton>(buy);
			Add<StoreProductButton>(buy);
		});
		NewGameNode = Prefab("NewGameNode", go =>
		{
			Add<BoxCollider>(go);
			Add<NewGameButton>(go);
			Label("Title", go);
		});
		CourseButton = Prefab("CourseButton", go =>
		{
			Add<BoxCollider>(go);
			Add<UIButton>(go);
			Add<LicenseCourseButton>(go);
		});

		return new Dictionary<string, GameObject>
		{
			{ "PlayerCar", Car("PlayerCar", "Player", "Player") },
			{ "AICar", Car("AICar", "AI", "AI") },
			{ "GhostCar", Car("GhostCar", "Ghost", "Ghost") },
			{ "GarageCar", Prefab("GarageCar", go => Body(go)) },
		};
	}

	// A car: rigidbody and body collider, the controller with its four wheels and the parts the race
	// components read (camera points, body, shadow), and the components of its role.
	static GameObject Car(string name, string tag, string layer)
	{
		return Prefab(name, go =>
		{
			go.tag = tag;
			go.layer = LayerMask.NameToLayer(layer);
			Rigidbody body = Add<Rigidbody>(go);
			body.mass = 1200f;
			Add<MeshCollider>(go);
			Add<BoxCollider>(Obj("Bumper", go)).gameObject.layer = go.layer;
			VehicleController controller = Add<VehicleController>(go);
			controller.com = Obj("COM", go).transform;
			Wheel[] wheels = new Wheel[4];
			string[] names = { "WheelFL", "WheelFR", "WheelRL", "WheelRR" };
			for (int i = 0; i < 4; i++)
			{
				GameObject w = Obj(names[i], go);
				w.layer = LayerMask.NameToLayer("Wheel");
				w.transform.localPosition = new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f);
				wheels[i] = new Wheel { wheelCollider = Add<WheelCollider>(w), wheelMeshTransform = Obj("Tire", w).transform };
			}
			Set(controller, "wheels", wheels);
			Keyframe[] rpm = new Keyframe[10];
			for (int i = 0; i < rpm.Length; i++)
				rpm[i] = new Keyframe(i / 9f, 0.2f + 0.8f * (i % 2 == 0 ? i / 9f : (i - 1) / 9f));
			Set(Add<VehicleAudioController>(go), "engineCurve", new AnimationCurve(rpm));
			Add<VehicleVisualsFX>(go);
			Add<VehicleTireEffects>(go);
			Add<ObjectRecorder>(go);
			Add<ObjectReplayer>(go);
			Add<CarAntiRollBar>(go);
			Add<WaypointProgressTracker>(go);
			if (tag == "AI")
				Set(Add<VehicleAIControl>(go), "shadow", Obj("Shadow", go));
			Body(go);
			Obj("DriverFrontPos", go).transform.localPosition = new Vector3(0f, 1.2f, -0.2f);
			Obj("FrontViewPos", go).transform.localPosition = new Vector3(0f, 1f, 2.5f);
			Obj("BackViewPos", go).transform.localPosition = new Vector3(0f, 1.5f, -5f);
			if (go.transform.Find("Shadow") == null)
				Obj("Shadow", go);
		});
	}

	// The painted body (SetVehicleStyle swaps the material of "kasa" and its glass).
	static void Body(GameObject go)
	{
		Add<SetVehicleStyle>(go);
		GameObject kasa = Obj("Kasa", go);
		Material paint = new Material(Shader.Find("Standard")) { name = "Paint" };
		Add<MeshRenderer>(Obj("kasa", kasa)).sharedMaterial = paint;
		Add<MeshRenderer>(Obj("glass", kasa)).sharedMaterial = new Material(Shader.Find("Standard")) { name = "Glass" };
	}
}
