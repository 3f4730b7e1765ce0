// Stand-in for Unity's UI package (UnityEngine.UI), which is not on these machines: only the
// members the game's scripts call.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}

	public class Image : Component {
		public Color color;
	}

	public class Button : Component {
		/// <summary>The Image on the button's own object.</summary>
		public Image image => GetComponent<Image> ();
	}
}
