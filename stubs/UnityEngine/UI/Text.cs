// Stand-in of the Unity engine (UnityEngine.UI.Text, Unity UI module): a MonoBehaviour that keeps its
// text and colour (nothing is drawn).
namespace UnityEngine.UI
{
	public partial class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.black;
		public int fontSize { get; set; } = 14;
	}
}
