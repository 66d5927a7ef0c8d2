using UnityEngine;

public class NativeToolboxAndroid {
	private const string JavaClassName = "com.nativetoolbox.NativeToolbox";
	private static string _itemDelimiter = "|||";
	
	public static string ItemDelimiter {
		get {
			return _itemDelimiter;
		}
	}
	
	#region Native Android Classes

	/// 
	///  Manages multimedia files on device.
	/// 
	public static class MediaKit {
		/// 
		///  Makes native APIs to update the mulitmedia database of the device with a specific file.
		/// 
		public static void ScanSingleNewMedia(string mediaFile) {
			if (mediaFile == null) { return; }

			if (Application.platform != RuntimePlatform.Android) { return; }
			
			new AndroidJavaClass(JavaClassName).CallStatic("scanSingleNewMedia", mediaFile);
		}
		
		/// 
		///  Shows a native sharing dialog displaying the given image file attached with supplied subject.
		/// 
		public static void ShareImage(string fileName, string subject) {
			if (fileName == null) { return; }

			if (subject == null) {
				subject = "";
			}
			
			if (Application.platform == RuntimePlatform.Android) {
				new AndroidJavaClass(JavaClassName).CallStatic("shareImage", fileName.Trim(), subject);
			}
		}
	}
	
	#endregion
}
