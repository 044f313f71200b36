// Stand-in for Unity's UI and other engine namespaces the scripts name (UnityEngine.UI: Text, Image, Button;
// UnityEngine.EventSystems, UnityEngine.SceneManagement and UnityStandardAssets.CrossPlatformInput: one type
// each so that their using lines compile). Plain components holding what the screen would show.
namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; }

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager { }
}
