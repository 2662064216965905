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

	public static GameObject Gui(string name, Transform parent, float x, float y, string tex, float w, float h)
	{
		return Gui(name, parent, x, y, Art.Tex(tex, (int)w, (int)h), w, h);
	}

	// A digit group: Number_0 is the rightmost digit at xRight, the others step left.
	public static GameObject Number(string name, Transform parent, float xRight, float y, int count, float step, Texture2D zero)
	{
		GameObject group = Obj(name, parent);
		for (int i = 0; i < count; i++) Gui("Number_" + i, group.transform, xRight - i * step, y, zero, 16, 24);
		return group;
	}
}
