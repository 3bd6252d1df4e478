// A plain stand-in for the Unity engine's UI and ad modules, not the engine.
namespace UnityEngine.UI {
	public class Text : UnityEngine.Component {
		public string text;
	}
}

namespace UnityEngine.Advertisements {
	/// <summary>
	/// The ad service is not rebuilt: nothing of it is called.
	/// </summary>
	public static class Advertisement {}
}
