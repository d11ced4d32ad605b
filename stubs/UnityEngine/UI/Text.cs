// Stand-in of the Unity engine (UnityEngine.UI.Text, Unity UI module): a MonoBehaviour that keeps its
// text (nothing is drawn).
namespace UnityEngine.UI
{
	public partial class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
	}
}
