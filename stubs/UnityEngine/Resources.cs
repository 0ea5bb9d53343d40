// Stands in for UnityEngine.Resources and AsyncOperation: Load finds the placeholder file
// Resources/<path>.* beside the program (or in the current directory) and gives a blank asset of
// its kind: an AudioClip for sound files, a Texture2D for images; no file gives null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly string[] soundExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly string[] imageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp" };

		// Names match regardless of case, as in Unity; an exact match is preferred.
		static string FindFile(string path)
		{
			foreach (string root in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() }) {
				string full = Path.Combine(root, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
				string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full), loose = null;
				if (!Directory.Exists(dir)) continue;
				foreach (string f in Directory.GetFiles(dir)) {
					string name = Path.GetFileNameWithoutExtension(f);
					if (Path.GetExtension(f) == "") continue;
					if (name == stem) return f;
					if (loose == null && string.Equals(name, stem, StringComparison.OrdinalIgnoreCase)) loose = f;
				}
				if (loose != null) return loose;
			}
			return null;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset) || asset.destroyed) {
				asset = null;
				string file = FindFile(path);
				if (file == null) return null;
				string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
				if (Array.IndexOf(soundExtensions, ext) >= 0) asset = new AudioClip(name);
				else if (Array.IndexOf(imageExtensions, ext) >= 0) {
					asset = new Texture2D(0, 0);
					asset.name = name;
				}
				if (asset == null) return null;
				loaded[path] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		// Nothing to free: blank assets hold no data, and one still in use must stay the same object.
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}
