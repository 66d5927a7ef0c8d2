// Stand-in for Unity's Application, Debug, Screen, Rect and Mathf (Unity is not here):
// only the members the project calls. The host that plays Unity's part sets Application.platform.
using System;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		public static string persistentDataPath {
			get {
				string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NativeToolbox");
				return Directory.CreateDirectory(folder).FullName;
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	// The screen of the device played, in pixels.
	public static class Screen {
		public static int width {
			get { return 320; }
		}

		public static int height {
			get { return 480; }
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static int RoundToInt(float f) {
			return (int)Math.Round(f);
		}
	}
}
