// Stand-in of the Unity engine (UnityEngine.KeyCode, input module): the keys the game reads, with
// Unity's values.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Space = 32,
		A = 97,
		D = 100,
		RightArrow = 275,
		LeftArrow = 276,
		JoystickButton0 = 330,
		JoystickButton1 = 331,
		JoystickButton2 = 332,
		JoystickButton3 = 333,
		JoystickButton4 = 334,
		JoystickButton5 = 335,
		JoystickButton6 = 336,
		JoystickButton7 = 337,
		JoystickButton8 = 338,
		JoystickButton9 = 339,
		JoystickButton10 = 340,
		JoystickButton11 = 341,
		JoystickButton12 = 342,
		JoystickButton13 = 343,
		JoystickButton14 = 344,
		JoystickButton15 = 345,
		JoystickButton16 = 346,
		JoystickButton17 = 347,
		JoystickButton18 = 348,
		JoystickButton19 = 349
	}
}
