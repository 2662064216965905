using UnityEngine;

// What the scenes held: objects placed under their parents, and GUITextures centred where they show.
public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Gui(string name, Transform parent, float x, float y, Texture2D tex, float w, float h)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(x, y, 0);
		GUITexture gui = go.AddComponent<GUITexture>();
		gui.texture = tex;
		gui.pixelInset = new Rect(-w / 2, -h / 2, w, h);
		return go;
	}
}
