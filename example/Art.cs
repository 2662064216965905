using System.Collections.Generic;
using UnityEngine;

// Blank placeholder art: textures and clips that carry only a name and a size or length.
public static class Art
{
	static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
	static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	public static Texture2D Tex(string name, int w = 64, int h = 64)
	{
		Texture2D tex;
		if (!textures.TryGetValue(name, out tex)) textures[name] = tex = new Texture2D(w, h) { name = name };
		return tex;
	}

	public static AudioClip Clip(string name, float length = 1f)
	{
		AudioClip clip;
		if (!clips.TryGetValue(name, out clip)) clips[name] = clip = new AudioClip(name, length);
		return clip;
	}

	// The digits 0..9, then the signs, in the order a script indexes them.
	public static Texture2D[] Digits(string prefix, params string[] signs)
	{
		Texture2D[] digits = new Texture2D[10 + signs.Length];
		for (int i = 0; i < digits.Length; i++) digits[i] = Tex(prefix + (i < 10 ? i.ToString() : signs[i - 10]), 16, 24);
		return digits;
	}
}
