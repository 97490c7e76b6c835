// Replacement for PreviewLabs.PlayerPrefs (outside code): values kept in memory, read from a file on
// first use and written back to it by Flush.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PreviewLabs {
	public static class PlayerPrefs {
		private static string path = "PlayerPrefs.txt";
		private static Dictionary<string, bool> values;

		// Pointing at a file drops what was read, so the next use reads that file.
		public static string Path {
			set { path = value; values = null; }
		}

		private static Dictionary<string, bool> Values => values ??= File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => bool.Parse(p[1])) : new Dictionary<string, bool>();

		public static bool GetBool(string key, bool defaultValue) => Values.GetValueOrDefault(key, defaultValue);

		public static void SetBool(string key, bool value) { Values[key] = value; }

		public static void Flush() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
	}
}
