// Stand-in of Unity's Standard Assets image effect (UnityStandardAssets.ImageEffects.
// VignetteAndChromaticAberration): a camera component that is on or off; it draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public partial class VignetteAndChromaticAberration : MonoBehaviour
	{
	}
}
