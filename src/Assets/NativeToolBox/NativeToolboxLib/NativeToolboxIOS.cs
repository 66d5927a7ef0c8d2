using System;
using System.Runtime.InteropServices;
using UnityEngine;


/// <summary>
/// The explicit values 0 to 2 fix the numeric meaning of each status.
/// </summary>
public enum AppRatedStatus
{
	Not_Rated = 0,
	Rated = 1,
	Cancelled = 2
}

/// <summary>
/// The values are implicitly numbered 0 to 8 and reach native code as a plain int, so inserting or
/// reordering members changes what native code receives.
/// </summary>
public enum WebViewLayout
{
	Top_Centered = 0,
	Top_Left,
	Top_Right,
	Bottom_Centered,
	Bottom_Left,
	Bottom_Right,
	Middle_Centered,
	Middle_Left,
	Middle_Right
}

public class NativeToolboxIOS {
	private static string _itemDelimiter = string.Empty;
	
	public static string ItemDelimiter {
		get {
			return _itemDelimiter;
		}
	}
	
	#region import methods
	/// <summary>
	/// The "__Internal" entry points resolve only in an iOS player build, which is why every
	/// wrapper below checks the platform before calling into them.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CreateMessageBalloon(string text,  int duration, int gravity, int xOffset, int yOffset);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CreateMessageBox(string identifier,  int icon,
				string positiveButton, string neutralButton, string negativeButton, string title, string message);
				
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CreateTextInputDialog(string identifier,  int icon,
				string title, string message);	
				
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CreateLoginDialog(string identifier, string title, string message,
				string usernameCaption, string passwordCaption, string loginButtonCaption, string cancelButtonCaption);	
				
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CreateOpenWebConfirmDialog(string identifier, string title, string message, string url, int icon);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CreateProgressDialog(string identifier, string title, string message);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_DismissProgressDialog(string identifier);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_SpotLocationOnMap(string latitude, string longitude, string label);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_SpotUserOnMap(string label);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_SubscribeLocationUpdates();
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_UnsubscribeLocationUpdates();
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ShowDialKeypad(string number);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CallPhone(string number);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ShowSMSComposer(string number, string text);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_SendSMS(string number, string text);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ShowMMSComposer(string number, string mediaFile, string subject, string text);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ShowEmailComposer(string to, string cc, string bcc, string subject, string body, string attachment);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_PlayMedia(string mediaFile);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ExploreMusicFiles();
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ExploreVideoFiles();
	
	/// <summary>
	/// These return IntPtr rather than string so that the marshaller does not take ownership of the
	/// native buffer. PtrToStringAnsi makes the managed copy.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern IntPtr _em_NativeToolbox_GetSystemId();
	
	[DllImport ("__Internal")]
	private static extern IntPtr _em_NativeToolbox_GetDeviceId();
	
	[DllImport ("__Internal")]
	private static extern IntPtr _em_NativeToolbox_GetSimSerialNumber();
	
	[DllImport ("__Internal")]
	private static extern IntPtr _em_NativeToolbox_GetSimOperatorName();
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ScanSingleNewMedia(string mediaFile);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ScanAllNewMedia();
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_OpenWebView(string url);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_OpenEmbeddedWebView(string url, float widthScale, float heightScale, int layout, bool shouldSavePassword, bool shoudSaveFormData);
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_CloseEmbeddedWebView();
	
	[DllImport ("__Internal")]
	private static extern void _em_NativeToolbox_ShareImage(string imgFile, string subject);
#endregion
	
	#region Native IOS Classes

	/// 
	///  Native Dialogs.
	///
	public static class DialogKit {
		
		/// 
		///  Displays a native dialog that does not require user response. 
		/// 
		public static void CreateMessageBalloon(string text, int duration, int layout, int xMargin = 0, int yMargin = 0) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			// Null strings are replaced by "" throughout, so native code always receives a string
			// rather than a null pointer.
			if (text == null) {
				text = "";
			}
			// Margins default to 0, and duration and layout are passed to native code unchecked.
			_em_NativeToolbox_CreateMessageBalloon(text, duration, layout, xMargin, yMargin);
		}
		
		/// 
		///  Creates a native message box dialog with custom buttons.
		/// 
		///  This dialog has a seperate button delegate method which includes an identifier for the dialog.
		/// 
		public static void CreateMessageBox(string id, string title, string message,
					int icon, string positiveButtonCaption = "SYS_OK", string neutralButtonCaption = null,
					string negativeButtonCaption = "SYS_CANCEL") {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (id == null) {
				id = "";	
			}
			
			if (title == null) {
				title = "";				
			}
			
			if (message == null) {
				message = "";				
			}

			// An explicit null caption becomes "". The default captions are passed through
			// unchanged as literal text.
			if (positiveButtonCaption == null) {
				positiveButtonCaption = "";	
			}
			
			if (neutralButtonCaption == null) {
				neutralButtonCaption = "";
			}
			
			if (negativeButtonCaption == null) {
				negativeButtonCaption = "";	
			}
			
			// The native argument order differs from this method's order: icon comes second, and
			// title and message come last. It must match the extern declaration.
			_em_NativeToolbox_CreateMessageBox(id, icon, positiveButtonCaption, neutralButtonCaption, negativeButtonCaption, title, message);	
		}
		
		/// 
		/// Creates a native dialog with a text field allowing the user to supply a text input. 
		/// 
		/// The dialog has two buttons - OK and CANCEL
		public static void CreateTextInputDialog(string id, string title, string message, int icon) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (id == null) {
				id = "";	
			}
			
			if (title == null) {
				title = "";				
			}
			
			if (message == null) {
				message = "";				
			}

			// The icon is moved to the second position to match the native signature.
			_em_NativeToolbox_CreateTextInputDialog(id, icon, title, message);				
		}
		
		/// 
		/// Creates a native dialog with a username and password fields.
		/// 
		/// The dialog will be displayed as a modal view on devices screen, the user must intearct with the dialog in order to proceed.
		/// Only when the user complete the login process either by canceling the dialog or tapping the login button or the "done" key on the keyboard,
		/// then OnLoginDone delegate method will be invoked with the buttonindex that the user has tapped.
		public static void CreateLoginDialog(string id, string title, string message = null, string usernameCaption = null,
				string passwordCaption = null, string loginButtonCaption = null, string cancelButtonCaption = null)
		{
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (id == null) {
				id = "";	
			}
			if (title == null) {
				title = "";				
			}		
			if (message == null) {
				message = "";				
			}
			if (usernameCaption == null) {
				usernameCaption = "";	
			}			
			if (passwordCaption == null) {
				passwordCaption = "";			
			}
			if (loginButtonCaption == null) {
				loginButtonCaption = "";			
			}
			if (cancelButtonCaption == null) {
				cancelButtonCaption = "";	
			}

			_em_NativeToolbox_CreateLoginDialog(id, title, message, usernameCaption, passwordCaption, loginButtonCaption, cancelButtonCaption);				
		}		

		/// 
		/// Creates a native dialog with the ability to open a web site or cancel. 
		/// 
		/// The dialog has two buttons - CANCEL and OPEN
		/// 
		/// Create a native web confirmation dialog, which opens a given website when OPEN button is pressed.
		/// 
		/// 
		/// Unique dialog id, which will be later passed to the confirmation callback.
		/// 
		/// 
		/// Dialog title.
		/// 
		/// 
		/// Dialog message.
		/// 
		public static void CreateOpenWebConfirmDialog(string id, string title, string message, string url, int icon) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;

			if (url == null) {
				Debug.Log("NativeToolbox.DialogKit.CreateOpenWebConfirmDialog - failed: Invalid url.");
				return;
			}
			
			// The url is trimmed before the emptiness check, so a whitespace-only url is rejected
			// and the trimmed form is what native code receives.
			url = url.Trim();
			if (url == "") {
				Debug.Log("NativeToolbox.DialogKit.CreateOpenWebConfirmDialog - failed: Invalid url.");
				return;
			}

			if (id == null) {
				id = "";	
			}
			
			if (title == null) {
				title = "";				
			}
			
			if (message == null) {
				message = "";				
			}

			_em_NativeToolbox_CreateOpenWebConfirmDialog(id, title, message, url, icon);				
		}

		/// 
		/// Displays a native progress dialog.
		/// 
		/// 
		/// Dialog id: used to later dismiss the dialog using this id.
		///  
		public static void CreateProgressDialog(string id, string title, string message) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (id != null) {
				// The id is trimmed here and in DismissProgressDialog, so ids that differ only by
				// surrounding whitespace refer to the same dialog.
				id = id.Trim();	
			}
			
			// The dialog is not created without a non-blank id, because it can only be dismissed
			// by id.
			if (id == null || id == "") {
				Debug.Log("NativeToolbox.DialogKit.CreateProgressDialog - failed. id is required to create a progress dialog.");
				return;
			}
			
			if (title == null) {
				title = "";				
			}
			
			if (message == null) {
				message = "";				
			}

			_em_NativeToolbox_CreateProgressDialog(id, title, message);
		}
		
		/// 
		/// Dismisses a native progress dialog., which has been displayed by CreateProgressDialog method.
		/// 
		/// 
		/// Identifier of the dialog to dismiss.
		/// 
		public static void DismissProgressDialog(string id) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (id != null) {
				id = id.Trim();	
			}
			
			// A blank id logs a message and returns without any native call.
			if (id == null || id == "") {
				Debug.Log("NativeToolbox.DialogKit.DismissProgressDialog - failed. id is required to dismiss a progress dialog.");
				return;
			}

			_em_NativeToolbox_DismissProgressDialog(id);
		}
		
		/// 
		///  On iOS this method is not implemented yet.
		/// 
		public static AppRatedStatus GetAppRatedStatus() {
			AppRatedStatus rateStatus = AppRatedStatus.Not_Rated;
			
			if (Application.platform != RuntimePlatform.IPhonePlayer) {
				return rateStatus;
			}
			
			return rateStatus;
		}
		
		/// 
		///  On iOS this method is not implemented yet.
		/// 
		public static void CreateRateItDialog(string title, string message,
				string positiveButtonCaption, string neutralButtonCaption, string negativeButtonCaption)
		{	
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (title == null) {
				title = "";	
			}
			
			if (message == null) {
				message = "";				
			}
			
			if (positiveButtonCaption == null) {
				positiveButtonCaption = "";	
			}			
			
			if (neutralButtonCaption == null) {
				neutralButtonCaption = "";	
			}
			
			if (negativeButtonCaption == null) {
				negativeButtonCaption = "";	
			}
		}
	}
	
	/// 
	///  Integrate location or map services.
	///
	public static class GeoKit {
		
		/// 
		///  Shows a native dialog displaying a pin on the device's screen using the supplied coordinates.
		/// 
		///  Pass null for label parameter in order to use the default label generated by the native dialog.
		/// 
		public static void SpotLocationOnMap(string latitude, string longitude, string label = null) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			// An empty label is how the native dialog is asked to use its own default label.
			if (label == null) {
				label = "";				
			}
			
			// The coordinates stay strings and are not parsed. Both must be non-null and
			// non-empty, but whitespace or non-numeric text is passed on as is.
			if (longitude != null && longitude != "" && latitude != null && latitude != "") {
				_em_NativeToolbox_SpotLocationOnMap(latitude, longitude, label);
			} else {
				Debug.Log("NativeToolbox.GeoKit.SpotLocationOnMap - failed. invalid latitude or longtiude.");
			}			
		}
		
		/// 
		///  Shows a native dialog displaying a pin on the device's screen corresponding to the user's current location. 
		/// 
		///  Pass null or empty string for label parameter in order to use the default label generated by the native dialog.
		/// 
		public static void SpotUserOnMap(string label = null) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (label == null) {
				label = "";				
			}
				
			_em_NativeToolbox_SpotUserOnMap(label);
		}
		
		/// 
		/// Subscribe for a device map/user's current location change notifications. 
		/// 
		/// Updates are passed in the background in a callback. 
		/// 
		public static void SubscribeLocationUpdates() {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			_em_NativeToolbox_SubscribeLocationUpdates();
		}
		
		/// <summary>
		/// This counterpart of SubscribeLocationUpdates is also a no-op off iOS.
		/// </summary>
		public static void UnsubscribeLocationUpdates() {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			_em_NativeToolbox_UnsubscribeLocationUpdates();
		}
	}
	
	/// 
	///  Integrate phone services.
	/// 
	///  Not supported in the iOS simulator.
	/// 
	public static class TelephonyKit {
		/// 
		/// Shows a native phone's keypad.
		/// </summary>
		/// <param name='number'>
		/// Optional number to append.
		/// </param>
		public static void ShowDialKeypad(string number = null) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (number == null) {
				number = "";				
			}	
			
			_em_NativeToolbox_ShowDialKeypad(number);	
		}
		
		public static void CallPhone(string number) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			// Unlike SendSMS, an empty number is not rejected here and goes to native code as "".
			if (number == null) {
				number = "";				
			}	
			
			_em_NativeToolbox_CallPhone(number);	
		}
	}
	
	/// 
	///  Integrate messaging services.
	/// 
	public static class MessagingKit {
		/// 
		/// Shows a native SMS composer having a subject and contents filled with supplied arguments.
		/// 
		public static void ShowSMSComposer(string number, string text = null) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (number == null) {
				number = "";				
			}		
			
			if (text == null) {
				text = "";				
			}
				
			_em_NativeToolbox_ShowSMSComposer(number, text);				
		}
		
		/// 
		/// Send an SMS programmatically (without composing it by the user).
		/// 
		public static void SendSMS(string number, string text) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			// Sending without a composer requires both a number and a text. If either is missing,
			// the method logs and returns without sending anything.
			if (number == null || number == "") {
				Debug.Log("NativeToolbox.MessagingKit.SendSMS - failed. invalid phone number.");
				return;
			}
			
			if (text == null || text == "") {
				Debug.Log("NativeToolbox.MessagingKit.SendSMS - failed. empty sms text.");
				return;
			}
				
			_em_NativeToolbox_SendSMS(number, text);				
		}
		
		/// 
		/// Shows a native MMS composer having a subject and contents filled with supplied arguments.
		/// </summary>
		/// <param name='number'>
		/// Receiver phone number.
		/// </param>
		/// <param name='mediaFile'>
		/// Full path of an image, video or audio file.
		/// </param>
		/// <param name='subject'>
		/// Message subject.
		/// </param>
		/// <param name='text'>
		/// Message text.
		/// </param>
		public static void ShowMMSComposer(string number, string mediaFile, string subject = null, string text = null) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			// The media file is the only required argument, and it is checked before the optional
			// fields are normalized.
			if (mediaFile == null || mediaFile == "") {
				Debug.Log("NativeToolbox.MessagingKit.ShowMMSComposer - failed. invalid media file.");
				return;
			}
			
			if (number == null) {
				number = "";				
			}
			
			if (subject == null) {
				subject = "";				
			}
			
			if (text == null) {
				text = "";				
			}			
			
			_em_NativeToolbox_ShowMMSComposer(number, mediaFile, subject, text);
		}
		
		public static void ShowEmailComposer(string to = null, string cc = null, string bcc = null, string subject = null, string body = null, string attachment = null) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			if (to == null) {
				to = "";				
			}
			
			if (cc == null) {
				cc = "";
			}

			if (bcc == null) {
				bcc = "";
			}
				
			if (subject == null) {
				subject = "";				
			}
			
			if (body == null)			
			{
				body = "";				
			}

			if (attachment == null) {
				attachment = "";	
			}
			
			_em_NativeToolbox_ShowEmailComposer(to, cc, bcc, subject, body, attachment);
		}
	}
	
	/// 
	///  Manages multimedia files on device.
	/// 
	public static class MediaKit {
		/// 
		/// 
		/// <param name='mediaFile'>
		/// Audio or video file path.
		/// </param>
		public static void PlayMedia(string mediaFile) {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			
			// Null or empty paths are rejected. Whitespace-only paths are not.
			if (mediaFile == null || mediaFile == "") {
				Debug.Log("NativeToolbox.MediaKit.PlayMedia - failed. invalid media file.");
				return;
			}
			
			_em_NativeToolbox_PlayMedia(mediaFile);
		}
		 
		/// 
		/// Launches the device's music browser.
		/// 
		public static void ExploreAudioFiles() {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			_em_NativeToolbox_ExploreMusicFiles();
		}
		
		/// 
		/// Launches the device's video browser.
		/// 
		public static void ExploreVideoFiles() {
			if (Application.platform != RuntimePlatform.IPhonePlayer)
				return;
			_em_NativeToolbox_ExploreVideoFiles();
		}

		/// 
		///  Makes native APIs to update the mulitmedia database of the device with a specific file.
		/// 
		public static void ScanSingleNewMedia(string mediaFile) {
			// Null is rejected before the platform check, so this returns early on every platform.
			// An empty string is still passed to native code.
			if (mediaFile == null) { return; }

			if (Application.platform != RuntimePlatform.IPhonePlayer) { return; }
			
			_em_NativeToolbox_ScanSingleNewMedia(mediaFile);
		}

		/// 
		/// Makes native APIs to update the mulitmedia database of the device with the uncompressed screen shots.
		/// 
		public static void ScanAllNewMedia() {
			if (Application.platform != RuntimePlatform.IPhonePlayer) { return; }
			
			_em_NativeToolbox_ScanAllNewMedia();
		}
		
		/// 
		/// Captures a screen shot of the game.
		/// 
		public static void CaptureScreenShot(string fileName) {
			if (fileName != null) {
				fileName = fileName.Trim();	
			}
			
			if (fileName == null || fileName.Length == 0) {
				// A blank or whitespace-only name gets a unique default, for example "ScreenShot-"
				// plus a 36-character GUID, which is 47 characters in all.
				fileName = "ScreenShot-" + Guid.NewGuid().ToString();
			}
			
			// Nothing happens unless a GameObject named NativeToolboxAgent exists. The lookup runs
			// on every platform, because there is no platform check here.
			GameObject obj = GameObject.Find("NativeToolboxAgent");
			if (obj != null) {
				// The file name is wrapped in a one-element string array, so the receiving method
				// must take a string[] argument.
				obj.SendMessage("CaptureScreenShot", new string[] {fileName});			
			}
		}
		
		/// 
		/// Share a previously captured screen shot of the game on social networks like twitter, facebook, or via email.
		/// 
		public static void ShareScreenShot(string subject)
		{
			// The file name is fixed here. The agent receives it first and the subject second in a
			// single array.
			string fileName = "screenshot.png";

			if (subject == null) {
				subject = "";
			}
			
			GameObject obj = GameObject.Find("NativeToolboxAgent");
			if (obj != null) {
				obj.SendMessage("ShareScreenShot", new string[] {fileName, subject});			
			}
		}
		
		/// 
		///  Shows a native sharing dialog displaying the given image file attached with supplied subject.
		/// 
		public static void ShareImage(string fileName, string subject) {
			if (fileName != null) {
				fileName = fileName.Trim();	
			}
			
			if (fileName == null || fileName.Length == 0) {
				// A missing name is replaced by a generated one, as in CaptureScreenShot. This
				// normalization runs on every platform, but the native call happens only on iOS.
				fileName = "ScreenShot-" + Guid.NewGuid().ToString();
			}			

			if (subject == null) {
				subject = "";
			}
				
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				_em_NativeToolbox_ShareImage(fileName, subject);
			}
		}
		
		/// 
		/// On iOS this method is not implemented yet.
		/// 
		public static void ShareLink(string link, string subject) {
			if (link != null) {
				link = link.Trim();
			}
			else {
				link = "";
			}
			
			if (subject == null) {
				subject = "";
			}
			
			if(Application.platform == RuntimePlatform.IPhonePlayer) {
			}
		}
	}

	/// 
	///  Insert a web viewer into your app.
	/// 
	public static class WebKit {
		/// 
		/// Displays the content of and http/https/mailto URL inside a native modal web viewer window.
		/// 
		/// 
		///  With this method you can open any type of links, if you want to let the user open a http/https/mailto link inside 
		/// an embedded modal window (a view within your app), then use OpenEmbeddedWebView instead.
		/// 
		public static void OpenWebView(string url) {
			// Only null is rejected. An empty or whitespace-only url still reaches native code,
			// which is unlike CreateOpenWebConfirmDialog.
			if (url == null) {
				return;
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				_em_NativeToolbox_OpenWebView(url);
			}
		}
		
		/// 
		/// 
		/// Scale between 0 & 1.0.
		/// Scale between 0 & 1.0.
		public static void OpenEmbeddedWebView(string url, float widthScale, float heightScale, int layout, bool shouldSavePassword, bool shoudSaveFormData) {
			// Null urls return before the platform check, so nothing is called on any platform.
			if (url == null) {
				return;
			}
			
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				// Layout is an int, for example (int)WebViewLayout.Bottom_Left is 4. The scales
				// are passed through without clamping to the 0 to 1 range.
				_em_NativeToolbox_OpenEmbeddedWebView(url, widthScale, heightScale, layout, shouldSavePassword, shoudSaveFormData);
			}
		}
		
		/// 
		/// Closes the opened embedded modal web viewer.
		/// 
		public static void CloseEmbeddedWebView() {
			if (Application.platform == RuntimePlatform.IPhonePlayer) {
				_em_NativeToolbox_CloseEmbeddedWebView();
			}
		}		
	}	
	
	/// 
	///  Acquire native device information.
	/// 
	/// This class cannot be extended.
	/// 
	public static class SystemKit {
		/// 
		/// <returns>
		/// The system identifier e.g Android, iPhone OS.
		/// </returns>
		public static string GetSystemId() {
			// Non-iOS platforms get "" and never touch the native entry point.
			if (Application.platform != RuntimePlatform.IPhonePlayer) {
				return "";
			}
			
			// Off-device this returns "", but on a device PtrToStringAnsi turns a null native
			// pointer into null, so callers can get either.
			return Marshal.PtrToStringAnsi(_em_NativeToolbox_GetSystemId());
		}
		
		/// 
		/// <returns>
		/// The device identifier.
		/// </returns>
		public static string GetDeviceId() {
			if (Application.platform != RuntimePlatform.IPhonePlayer) {
				return "";
			}
			
			return Marshal.PtrToStringAnsi(_em_NativeToolbox_GetDeviceId());
		}
		
		/// 
		/// <returns>
		/// The sim serial number.
		/// </returns>
		public static string GetSimSerialNumber() {
			if (Application.platform != RuntimePlatform.IPhonePlayer) {
				return "";
			}
			
			return Marshal.PtrToStringAnsi(_em_NativeToolbox_GetSimSerialNumber());
		}

		/// 
		/// <returns>
		/// The sim operator name, e.g Vodafone.
		/// </returns>
		public static string GetSimOperatorName() {
			if (Application.platform != RuntimePlatform.IPhonePlayer) {
				return "";
			}
			
			return Marshal.PtrToStringAnsi(_em_NativeToolbox_GetSimOperatorName());
		}

		public static void AcquireWakeLock() {
		}
		
		public static void ReleaseWakeLock() {
		}
	}
	
	#endregion
}
