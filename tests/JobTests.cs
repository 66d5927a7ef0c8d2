using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each job of shared/JOBS.md, run through the start program as a user runs it: the lines typed, and all it prints.
public class JobTests {
	/// <summary>
	/// Writes the whole input plus a newline, then closes standard input so Console.ReadLine in the
	/// program returns null and its loop ends; without the close, ReadToEnd would wait forever.
	/// Output is read in full before WaitForExit, so a child that fills the pipe cannot stall both
	/// processes. Standard error is not redirected, so an error message written there is not part
	/// of the result.
	/// </summary>
	private static string Run(string platform, string input) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		// The example's compiled assembly is looked for beside the test assembly, so it must be
		// copied into the test output folder for any case to run.
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "NativeToolboxExample.dll"));
		start.ArgumentList.Add(platform);
		using (Process program = Process.Start(start)) {
			program.StandardInput.Write(input + "\n");
			program.StandardInput.Close();
			string output = program.StandardOutput.ReadToEnd();
			program.WaitForExit();
			// Trailing newlines are dropped so expected strings end without one; a run that prints
			// nothing, such as the wake lock row, yields an empty string.
			return output.TrimEnd('\n');
		}
	}

	/// <summary>
	/// Each row gives a job label, the platform, the typed lines joined by \n and the expected
	/// output. A quoted word keeps its spaces and a bare null becomes a null argument, so
	/// CreateTextInputDialog in1 Name null 2 is expected to reach the native call with "" in the
	/// null's place. A send line is split at its first space, so in1|||Ann%20Lee%7C arrives as one
	/// message, and the expected event shows it split at ||| and unescaped to Ann Lee|.
	/// </summary>
	[Theory]
	[InlineData("2 message balloon", "IPhonePlayer", "DialogKit.CreateMessageBalloon \"Saved it\" 2 1 5 6",
		"_em_NativeToolbox_CreateMessageBalloon(\"Saved it\", 2, 1, 5, 6)")]
	[InlineData("3 message box", "IPhonePlayer",
		"DialogKit.CreateMessageBox box1 Title Msg 1 Yes Later No\nDialogKit.CreateMessageBox box2 Title Msg 1\n"
			+ "send act_onMessageBoxPositivePressed box1\nsend act_onMessageBoxNeutralPressed box1\nsend act_onMessageBoxNegativePressed box2",
		"_em_NativeToolbox_CreateMessageBox(\"box1\", 1, \"Yes\", \"Later\", \"No\", \"Title\", \"Msg\")\n"
			+ "_em_NativeToolbox_CreateMessageBox(\"box2\", 1, \"SYS_OK\", \"\", \"SYS_CANCEL\", \"Title\", \"Msg\")\n"
			+ "event OnMessageBoxPositiveButtonClicked(\"box1\")\nevent OnMessageBoxNeutralButtonClicked(\"box1\")\n"
			+ "event OnMessageBoxNegativeButtonClicked(\"box2\")")]
	[InlineData("4 text input call", "IPhonePlayer", "DialogKit.CreateTextInputDialog in1 Name null 2",
		"_em_NativeToolbox_CreateTextInputDialog(\"in1\", 2, \"Name\", \"\")")]
	[InlineData("4 text input answer", "Android",
		"send act_onTextInputDialogOkPressed in1|||Ann%20Lee%7C\nsend act_onTextInputDialogCancelPressed in1",
		"event OnTextInputDialogOKButtonClicked(\"in1\", \"Ann Lee|\")\nevent OnTextInputDialogCancelButtonClicked(\"in1\")")]
	[InlineData("5 login call", "IPhonePlayer", "DialogKit.CreateLoginDialog log1 Login",
		"_em_NativeToolbox_CreateLoginDialog(\"log1\", \"Login\", \"\", \"\", \"\", \"\", \"\")")]
	[InlineData("5 login answer", "Android",
		"send act_onLoginDialogOkPressed log1|||ann|||p%40ss\nsend act_onLoginDialogCancelPressed log1",
		"event OnLoginDialogOKButtonClicked(\"log1\", \"ann\", \"p@ss\")\nevent OnLoginDialogCancelButtonClicked(\"log1\")")]
	[InlineData("6 open web confirm", "IPhonePlayer",
		"DialogKit.CreateOpenWebConfirmDialog w1 Open Visit? \" http://a.b \" 2\n"
			+ "send act_onOpenWebConfirmDialogOkPressed w1\nsend act_onOpenWebConfirmDialogCancelPressed w1",
		"_em_NativeToolbox_CreateOpenWebConfirmDialog(\"w1\", \"Open\", \"Visit?\", \"http://a.b\", 2)\n"
			+ "event OnOpenWebConfirmDialogOKButtonClicked(\"w1\")\nevent OnOpenWebConfirmDialogCancelButtonClicked(\"w1\")")]
	[InlineData("7 progress dialog", "IPhonePlayer", "DialogKit.CreateProgressDialog \" p1 \" Wait null\nDialogKit.DismissProgressDialog p1",
		"_em_NativeToolbox_CreateProgressDialog(\"p1\", \"Wait\", \"\")\n_em_NativeToolbox_DismissProgressDialog(\"p1\")")]
	[InlineData("8 rate it", "IPhonePlayer",
		"DialogKit.GetAppRatedStatus\nDialogKit.CreateRateItDialog Rate Msg Yes Later No\n"
			+ "send act_onRateItDialogPositivePressed\nsend act_onRateItDialogNeutralPressed\nsend act_onRateItDialogNegativePressed",
		"Not_Rated\nevent OnRateItDialogPositiveButtonClicked()\nevent OnRateItDialogNeutralButtonClicked()\n"
			+ "event OnRateItDialogNegativeButtonClicked()")]
	[InlineData("9 map", "IPhonePlayer", "GeoKit.SpotLocationOnMap 51.5 -0.12 Home\nGeoKit.SpotUserOnMap",
		"_em_NativeToolbox_SpotLocationOnMap(\"51.5\", \"-0.12\", \"Home\")\n_em_NativeToolbox_SpotUserOnMap(\"\")")]
	[InlineData("10 location updates call", "IPhonePlayer", "GeoKit.SubscribeLocationUpdates\nGeoKit.UnsubscribeLocationUpdates",
		"_em_NativeToolbox_SubscribeLocationUpdates()\n_em_NativeToolbox_UnsubscribeLocationUpdates()")]
	[InlineData("10 location updates answer", "Android",
		"send act_onLocationChanged 51.5|||-0.12\nsend act_onProviderEnabled gps\nsend act_onProviderDisabled gps\n"
			+ "send act_onStatusChanged gps|||2",
		"event OnGPSLocationChanged(51.5, -0.12)\nevent OnGPSProviderEnabled(\"gps\")\nevent OnGPSProviderDisabled(\"gps\")\n"
			+ "event OnGPSStatusChanged(\"gps\", \"2\")")]
	[InlineData("11 phone", "IPhonePlayer", "TelephonyKit.ShowDialKeypad\nTelephonyKit.CallPhone 555",
		"_em_NativeToolbox_ShowDialKeypad(\"\")\n_em_NativeToolbox_CallPhone(\"555\")")]
	[InlineData("12 sms", "IPhonePlayer",
		"MessagingKit.ShowSMSComposer 555\nMessagingKit.SendSMS 555 \"Hi there\"\nsend act_onSmsSent\n"
			+ "send act_onFailedToSendSms No service\nsend act_onSmsDelivered\nsend act_onFailedToDeliverSms",
		"_em_NativeToolbox_ShowSMSComposer(\"555\", \"\")\n_em_NativeToolbox_SendSMS(\"555\", \"Hi there\")\nevent OnSmsSent()\n"
			+ "event OnFailedToSendSms(\"No service\")\nevent OnSmsDelivered()\nevent OnFailedToDeliverSms()")]
	[InlineData("13 mms", "IPhonePlayer", "MessagingKit.ShowMMSComposer null /m/p.jpg",
		"_em_NativeToolbox_ShowMMSComposer(\"\", \"/m/p.jpg\", \"\", \"\")")]
	[InlineData("14 e-mail", "IPhonePlayer", "MessagingKit.ShowEmailComposer a@b.c null null Hi \"Body text\" /f.pdf",
		"_em_NativeToolbox_ShowEmailComposer(\"a@b.c\", \"\", \"\", \"Hi\", \"Body text\", \"/f.pdf\")")]
	[InlineData("15 play media", "IPhonePlayer", "MediaKit.PlayMedia /m/song.mp3", "_em_NativeToolbox_PlayMedia(\"/m/song.mp3\")")]
	[InlineData("16 explore media", "IPhonePlayer",
		"MediaKit.ExploreAudioFiles\nMediaKit.ExploreVideoFiles\nsend act_onAudioInfoArrived Song|||Ann%20Lee|||215.5|||%2Fm%2Fa.mp3\n"
			+ "send act_onVideoInfoArrived Clip|||Bo|||9|||/mnt/v.mp4",
		"_em_NativeToolbox_ExploreMusicFiles()\n_em_NativeToolbox_ExploreVideoFiles()\n"
			+ "event OnAudioItemInfoArrived({title=\"Song\", artist=\"Ann Lee\", duration=215.5, uri=\"/m/a.mp3\", artFile=\"\"})\n"
			+ "event OnVideoItemInfoArrived({title=\"Clip\", artist=\"Bo\", duration=9, uri=\"/mnt/v.mp4\"})")]
	[InlineData("17 scan media", "IPhonePlayer",
		"MediaKit.ScanSingleNewMedia /m/a.mp3\nMediaKit.ScanAllNewMedia\nsend act_onSingleNewMediaScanned /m/a.mp3",
		"_em_NativeToolbox_ScanSingleNewMedia(\"/m/a.mp3\")\n_em_NativeToolbox_ScanAllNewMedia()\n"
			+ "event OnSingleNewMediaScanned(\"/m/a.mp3\")")]
	[InlineData("20 share image and link", "IPhonePlayer", "MediaKit.ShareImage \" /m/p.png \" null\nMediaKit.ShareLink http://a.b Look",
		"_em_NativeToolbox_ShareImage(\"/m/p.png\", \"\")")]
	[InlineData("21 web views", "IPhonePlayer",
		"WebKit.OpenWebView http://a.b\nWebKit.OpenEmbeddedWebView http://a.b 0.5 0.75 3 true false\nWebKit.CloseEmbeddedWebView\n"
			+ "send act_onLinkTappedInWebView http://a.b/c\nsend act_onFunctionCalled share|||42",
		"_em_NativeToolbox_OpenWebView(\"http://a.b\")\n_em_NativeToolbox_OpenEmbeddedWebView(\"http://a.b\", 0.5, 0.75, 3, true, false)\n"
			+ "_em_NativeToolbox_CloseEmbeddedWebView()\nevent OnLinkTappedInWebView(\"http://a.b/c\")\n"
			+ "event OnFunctionCalledFromJSInWebView(\"share\", \"42\")")]
	[InlineData("23 wake lock", "IPhonePlayer", "SystemKit.AcquireWakeLock\nSystemKit.ReleaseWakeLock", "")]
	[InlineData("refused: empty url, id, number, text, media file", "IPhonePlayer",
		"DialogKit.CreateOpenWebConfirmDialog w1 t m \"  \" 0\nDialogKit.CreateOpenWebConfirmDialog w1 t m null 0\n"
			+ "DialogKit.CreateProgressDialog \" \" t m\nDialogKit.DismissProgressDialog null\nGeoKit.SpotLocationOnMap \"\" 1\n"
			+ "MessagingKit.SendSMS \"\" Hi\nMessagingKit.SendSMS 555 \"\"\nMessagingKit.ShowMMSComposer 555 \"\"\nMediaKit.PlayMedia \"\"",
		"NativeToolbox.DialogKit.CreateOpenWebConfirmDialog - failed: Invalid url.\n"
			+ "NativeToolbox.DialogKit.CreateOpenWebConfirmDialog - failed: Invalid url.\n"
			+ "NativeToolbox.DialogKit.CreateProgressDialog - failed. id is required to create a progress dialog.\n"
			+ "NativeToolbox.DialogKit.DismissProgressDialog - failed. id is required to dismiss a progress dialog.\n"
			+ "NativeToolbox.GeoKit.SpotLocationOnMap - failed. invalid latitude or longtiude.\n"
			+ "NativeToolbox.MessagingKit.SendSMS - failed. invalid phone number.\n"
			+ "NativeToolbox.MessagingKit.SendSMS - failed. empty sms text.\n"
			+ "NativeToolbox.MessagingKit.ShowMMSComposer - failed. invalid media file.\n"
			+ "NativeToolbox.MediaKit.PlayMedia - failed. invalid media file.")]
	[InlineData("Android answers: unescaping, too few parts, /mnt/ cut, art file", "Android",
		"send act_onTextInputDialogOkPressed in1\nsend act_onLoginDialogOkPressed log1|||ann\nsend act_onLocationChanged 51.5\n"
			+ "send act_onStatusChanged gps\nsend act_onFunctionCalled share\nsend act_onAudioInfoArrived Song|||Ann|||2.5\n"
			+ "send act_onAudioInfoArrived Song|||Ann%20Lee|||x|||%2Fmnt%2Fsdcard%2Fa.mp3|||/art/a.jpg\n"
			+ "send act_onVideoInfoArrived Clip|||Bo|||9|||/mnt/sdcard/v.mp4",
		"event OnTextInputDialogOKButtonClicked(\"\", \"\")\nevent OnLoginDialogOKButtonClicked(\"\", \"\", \"\")\n"
			+ "event OnGPSLocationChanged(0, 0)\nevent OnGPSStatusChanged(\"\", \"\")\n"
			+ "event OnAudioItemInfoArrived({title=\"Song\", artist=\"Ann Lee\", duration=0, uri=\"/sdcard/a.mp3\", artFile=\"/art/a.jpg\"})\n"
			+ "event OnVideoItemInfoArrived({title=\"Clip\", artist=\"Bo\", duration=9, uri=\"/sdcard/v.mp4\"})")]
	[InlineData("not on iOS: no native call, SystemKit returns empty", "Android",
		"DialogKit.CreateMessageBox b t m 0\nGeoKit.SpotUserOnMap\nTelephonyKit.CallPhone 555\nMessagingKit.ShowEmailComposer\n"
			+ "MediaKit.PlayMedia /m/a.mp3\nMediaKit.ScanAllNewMedia\nWebKit.OpenWebView http://a.b\n"
			+ "SystemKit.GetSystemId\nSystemKit.GetDeviceId\nSystemKit.GetSimSerialNumber\nSystemKit.GetSimOperatorName",
		"\"\"\n\"\"\n\"\"\n\"\"")]
	public void JobPrintsNativeCallsAndEvents(string job, string platform, string input, string expected) {
		// The job label is put in front of both strings so a failing row names itself in the
		// assertion message. Calls that return a value print it through Program.Describe, which is
		// why the Android row for non-iOS calls expects just the four quoted empty strings from
		// SystemKit.
		Assert.Equal(job + ":\n" + expected, job + ":\n" + Run(platform, input));
	}

	[Fact]
	public void SystemIdsComeFromTheDevice() {
		// On IPhonePlayer each SystemKit call prints its native call line and then its quoted
		// return value, so the four calls give eight lines in call order.
		string[] lines = Run("IPhonePlayer", "SystemKit.GetSystemId\nSystemKit.GetDeviceId\nSystemKit.GetSimSerialNumber\nSystemKit.GetSimOperatorName")
			.Split('\n');

		Assert.Equal(new[] {"_em_NativeToolbox_GetSystemId()", "\"Linux\"", "_em_NativeToolbox_GetDeviceId()"}, lines.Take(3));
		// The device id differs from machine to machine, so only its shape is checked: one quoted
		// word with no whitespace.
		Assert.Matches("^\"\\S+\"$", lines[3]);
		// The last four entries show the SIM serial number and operator name coming back empty.
		Assert.Equal(new[] {"_em_NativeToolbox_GetSimSerialNumber()", "\"\"", "_em_NativeToolbox_GetSimOperatorName()", "\"\""}, lines.Skip(4));
	}

	[Theory]
	[InlineData("IPhonePlayer", "shot", "_em_NativeToolbox_ScanSingleNewMedia(\"{0}\")")]
	[InlineData("Android", "shot.PNG", "com.nativetoolbox.NativeToolbox.scanSingleNewMedia(\"{0}\")")]
	public void ScreenShotIsAPngFileThatIsScanned(string platform, string fileName, string scan) {
		// A fresh Guid prefix keeps each run's file apart, so a file left by an earlier run cannot
		// pass the byte check.
		string name = Guid.NewGuid() + "-" + fileName;
		string file = Path.Combine(Application.persistentDataPath, name.EndsWith(".PNG") ? name : name + ".png");

		// The screen shot event must come first, then the scan of the same file; string.Format
		// puts the path into the row's template.
		Assert.Equal("event OnScreenShotCaptured(\"" + file + "\")\n" + string.Format(scan, file),
			Run(platform, "MediaKit.CaptureScreenShot " + name));
		Assert.Equal(new byte[] {0x89, (byte)'P', (byte)'N', (byte)'G'}, File.ReadAllBytes(file).Take(4));
		// Removing the file keeps repeated runs from filling the data folder.
		File.Delete(file);
	}

	[Theory]
	[InlineData("IPhonePlayer", "_em_NativeToolbox_ShareImage(\"{0}\", \"Look\")")]
	[InlineData("Android", "com.nativetoolbox.NativeToolbox.shareImage(\"{0}\", \"Look\")")]
	public void ScreenShotIsSharedAsAPngFile(string platform, string share) {
		// ShareScreenShot is expected to write the fixed name screenshot.png in the data folder
		// and share it with the given subject, Look, on both platforms.
		string file = Path.Combine(Application.persistentDataPath, "screenshot.png");

		Assert.Equal(string.Format(share, file), Run(platform, "MediaKit.ShareScreenShot Look"));
		// Reading the bytes proves the shared file was written and is a PNG.
		Assert.Equal(new byte[] {0x89, (byte)'P', (byte)'N', (byte)'G'}, File.ReadAllBytes(file).Take(4));
	}
}
