// Stand-in for Unity 3's component shortcut properties (gameObject.audio, transform.guiTexture, ...),
// written for this project from its callers; plain: each is GetComponent of that type.
namespace UnityEngine
{
	public partial class GameObject
	{
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public partial class Component
	{
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public GUITexture guiTexture { get { return go.GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return go.GetComponent<GUIText>(); } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Camera camera { get { return go.GetComponent<Camera>(); } }
	}
}
