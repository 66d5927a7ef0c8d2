/*
 * Stand-in for the iPhone's native side of Native Toolbox (there is no iPhone here).
 * Each _em_NativeToolbox_* function that NativeToolboxIOS imports prints its name and
 * arguments; the device ids are this machine's own, and there is no SIM.
 * Built by stubs/UnityEngine/UnityEngine.csproj into lib__Internal.so.
 */
#include <stdio.h>
#include <string.h>
#include <unistd.h>
#include <sys/utsname.h>

#define NATIVE_CALL(format, ...) do { printf("%s(" format ")\n", __func__, ##__VA_ARGS__); fflush(stdout); } while (0)
#define BOOL_TEXT(value) ((value) ? "true" : "false")

void _em_NativeToolbox_CreateMessageBalloon(const char *text, int duration, int gravity, int xOffset, int yOffset) {
	NATIVE_CALL("\"%s\", %d, %d, %d, %d", text, duration, gravity, xOffset, yOffset);
}

void _em_NativeToolbox_CreateMessageBox(const char *identifier, int icon, const char *positiveButton, const char *neutralButton,
		const char *negativeButton, const char *title, const char *message) {
	NATIVE_CALL("\"%s\", %d, \"%s\", \"%s\", \"%s\", \"%s\", \"%s\"", identifier, icon, positiveButton, neutralButton, negativeButton, title, message);
}

void _em_NativeToolbox_CreateTextInputDialog(const char *identifier, int icon, const char *title, const char *message) {
	NATIVE_CALL("\"%s\", %d, \"%s\", \"%s\"", identifier, icon, title, message);
}

void _em_NativeToolbox_CreateLoginDialog(const char *identifier, const char *title, const char *message, const char *usernameCaption,
		const char *passwordCaption, const char *loginButtonCaption, const char *cancelButtonCaption) {
	NATIVE_CALL("\"%s\", \"%s\", \"%s\", \"%s\", \"%s\", \"%s\", \"%s\"", identifier, title, message, usernameCaption, passwordCaption,
		loginButtonCaption, cancelButtonCaption);
}

void _em_NativeToolbox_CreateOpenWebConfirmDialog(const char *identifier, const char *title, const char *message, const char *url, int icon) {
	NATIVE_CALL("\"%s\", \"%s\", \"%s\", \"%s\", %d", identifier, title, message, url, icon);
}

void _em_NativeToolbox_CreateProgressDialog(const char *identifier, const char *title, const char *message) {
	NATIVE_CALL("\"%s\", \"%s\", \"%s\"", identifier, title, message);
}

void _em_NativeToolbox_DismissProgressDialog(const char *identifier) {
	NATIVE_CALL("\"%s\"", identifier);
}

void _em_NativeToolbox_SpotLocationOnMap(const char *latitude, const char *longitude, const char *label) {
	NATIVE_CALL("\"%s\", \"%s\", \"%s\"", latitude, longitude, label);
}

void _em_NativeToolbox_SpotUserOnMap(const char *label) {
	NATIVE_CALL("\"%s\"", label);
}

void _em_NativeToolbox_SubscribeLocationUpdates(void) {
	NATIVE_CALL("");
}

void _em_NativeToolbox_UnsubscribeLocationUpdates(void) {
	NATIVE_CALL("");
}

void _em_NativeToolbox_ShowDialKeypad(const char *number) {
	NATIVE_CALL("\"%s\"", number);
}

void _em_NativeToolbox_CallPhone(const char *number) {
	NATIVE_CALL("\"%s\"", number);
}

void _em_NativeToolbox_ShowSMSComposer(const char *number, const char *text) {
	NATIVE_CALL("\"%s\", \"%s\"", number, text);
}

void _em_NativeToolbox_SendSMS(const char *number, const char *text) {
	NATIVE_CALL("\"%s\", \"%s\"", number, text);
}

void _em_NativeToolbox_ShowMMSComposer(const char *number, const char *mediaFile, const char *subject, const char *text) {
	NATIVE_CALL("\"%s\", \"%s\", \"%s\", \"%s\"", number, mediaFile, subject, text);
}

void _em_NativeToolbox_ShowEmailComposer(const char *to, const char *cc, const char *bcc, const char *subject, const char *body,
		const char *attachment) {
	NATIVE_CALL("\"%s\", \"%s\", \"%s\", \"%s\", \"%s\", \"%s\"", to, cc, bcc, subject, body, attachment);
}

void _em_NativeToolbox_PlayMedia(const char *mediaFile) {
	NATIVE_CALL("\"%s\"", mediaFile);
}

void _em_NativeToolbox_ExploreMusicFiles(void) {
	NATIVE_CALL("");
}

void _em_NativeToolbox_ExploreVideoFiles(void) {
	NATIVE_CALL("");
}

/* The returned strings live in static buffers, so they stay valid after the call. */
const char *_em_NativeToolbox_GetSystemId(void) {
	static struct utsname system;
	NATIVE_CALL("");
	if (uname(&system) != 0)
		system.sysname[0] = '\0';
	return system.sysname;
}

const char *_em_NativeToolbox_GetDeviceId(void) {
	static char id[256];
	FILE *file = fopen("/etc/machine-id", "r");
	NATIVE_CALL("");
	id[0] = '\0';
	if (file != NULL) {
		if (fgets(id, sizeof id, file) == NULL)
			id[0] = '\0';
		fclose(file);
	}
	id[strcspn(id, "\r\n")] = '\0';
	if (id[0] == '\0' && gethostname(id, sizeof id - 1) != 0)
		id[0] = '\0';
	return id;
}

const char *_em_NativeToolbox_GetSimSerialNumber(void) {
	NATIVE_CALL("");
	return "";
}

const char *_em_NativeToolbox_GetSimOperatorName(void) {
	NATIVE_CALL("");
	return "";
}

void _em_NativeToolbox_ScanSingleNewMedia(const char *mediaFile) {
	NATIVE_CALL("\"%s\"", mediaFile);
}

void _em_NativeToolbox_ScanAllNewMedia(void) {
	NATIVE_CALL("");
}

void _em_NativeToolbox_OpenWebView(const char *url) {
	NATIVE_CALL("\"%s\"", url);
}

void _em_NativeToolbox_OpenEmbeddedWebView(const char *url, float widthScale, float heightScale, int layout, int shouldSavePassword,
		int shoudSaveFormData) {
	NATIVE_CALL("\"%s\", %g, %g, %d, %s, %s", url, widthScale, heightScale, layout, BOOL_TEXT(shouldSavePassword), BOOL_TEXT(shoudSaveFormData));
}

void _em_NativeToolbox_CloseEmbeddedWebView(void) {
	NATIVE_CALL("");
}

void _em_NativeToolbox_ShareImage(const char *imgFile, const char *subject) {
	NATIVE_CALL("\"%s\", \"%s\"", imgFile, subject);
}
