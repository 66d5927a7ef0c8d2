/*
 * Bridges dialog, location, media, web-view and SMS callbacks to C# subscribers through static
 * events, and captures the screen to PNG files. Each event is backed by a private static delegate
 * that the public add/remove accessors combine into. A matching private act_ method takes the raw
 * callback string, splits it on a delimiter, unescapes or parses the parts, and invokes the
 * delegate only if it has subscribers. Awake keeps one live instance, names its object after the
 * class and keeps it across scene loads, so calls addressed by name have a single target. The
 * screenshot methods start coroutines that wait for the frame to end, read the screen and write a
 * PNG under the persistent data path. They then raise the capture event or pass the file to the
 * platform share or media-scan call.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class NativeToolboxAgent :  MonoBehaviour
{
    #region NATIVE TOOLBOX EVENT DELEGATES
        /// <summary>
        /// Callback signatures for the events below. Dialog callbacks carry the id string of the
        /// dialog that raised them, while the rate-it callbacks and some SMS callbacks carry
        /// nothing.
        /// </summary>
        public delegate void OnMessageBoxPositiveButtonClicked_Delegate(string id); 
        public delegate void OnMessageBoxNeutralButtonClicked_Delegate(string id); 
        public delegate void OnMessageBoxNegativeButtonClicked_Delegate(string id);

        public delegate void OnRateItDialogPositiveButtonClicked_Delegate();
        public delegate void OnRateItDialogNeutralButtonClicked_Delegate();
        public delegate void OnRateItDialogNegativeButtonClicked_Delegate();
        
        public delegate void OnTextInputDialogOKButtonClicked_Delegate(string id, string input);
        public delegate void OnTextInputDialogCancelButtonClicked_Delegate(string id);
        
        public delegate void OnLoginDialogOKButtonClicked_Delegate(string id, string username, string password);
        public delegate void OnLoginDialogCancelButtonClicked_Delegate(string id);
        
        public delegate void OnOpenWebConfirmDialogOKButtonClicked_Delegate(string id);
        public delegate void OnOpenWebConfirmDialogCancelButtonClicked_Delegate(string id);

        /// <summary>
        /// Latitude and longitude arrive as doubles, already parsed from the native text by
        /// act_onLocationChanged.
        /// </summary>
        public delegate void OnGPSLocationChanged_Delegate(double latitude, double longitude);
        public delegate void OnGPSProviderDisabled_Delegate(string provider);
        public delegate void OnGPSProviderEnabled_Delegate(string provider);
        public delegate void OnGPSStatusChanged_Delegate(string provider, string status);
        
        /// <summary>
        /// The media callbacks receive a fully built info object. No event is raised when the
        /// message is malformed, so subscribers never see a half-filled one.
        /// </summary>
        public delegate void OnAudioItemInfoArrived_Delegate(AudioFileInfo fileInfo);
        public delegate void OnVideoItemInfoArrived_Delegate(VideoFileInfo fileInfo);
        public delegate void OnSingleNewMediaScanned_Delegate(string filePath);
        public delegate void OnScreenShotCaptured_Delegate(string filePath);
        
        public delegate void OnLinkTappedInWebView_Delegate(string filePath);
        public delegate void OnFunctionCalledFromJSInWebView_Delegate(string method, string param);
        
        public delegate void OnSmsSent_Delegate();
        public delegate void OnFailedToSendSms_Delegate(string err);
        public delegate void OnSmsDelivered_Delegate();
        public delegate void OnFailedToDeliverSms_Delegate();
    #endregion
        
    #region NATIVE TOOLBOX EVENT HANDLERS
    #region MESSAGE BOX HANDLERS
        /// <summary>
        /// Every event in this class follows this pattern: a private static delegate field holds
        /// the combined subscribers, and the event's add/remove accessors only combine into or
        /// remove from it. Because the fields are static, subscriptions outlive any instance and
        /// keep their targets referenced until they are removed. Removing a handler that was never
        /// added leaves the field unchanged.
        /// </summary>
        private static OnMessageBoxPositiveButtonClicked_Delegate OnMessageBoxPositiveButtonClicked_Handler;
        /// <summary>
        /// Raised by act_onMessageBoxPositivePressed with the id passed in by the caller.
        /// </summary>
        public static event OnMessageBoxPositiveButtonClicked_Delegate OnMessageBoxPositiveButtonClicked
        {
            add
            {
                OnMessageBoxPositiveButtonClicked_Handler += value;
            }
            remove
            {
                OnMessageBoxPositiveButtonClicked_Handler -= value;
            }
        }
        
        private static OnMessageBoxNeutralButtonClicked_Delegate OnMessageBoxNeutralButtonClicked_Handler;
        public static event OnMessageBoxNeutralButtonClicked_Delegate OnMessageBoxNeutralButtonClicked
        {
            add
            {
                OnMessageBoxNeutralButtonClicked_Handler += value;
            }
            remove
            {
                OnMessageBoxNeutralButtonClicked_Handler -= value;
            }
        }
    
        private static OnMessageBoxNegativeButtonClicked_Delegate OnMessageBoxNegativeButtonClicked_Handler;
        public static event OnMessageBoxNegativeButtonClicked_Delegate OnMessageBoxNegativeButtonClicked
        {
            add
            {
                OnMessageBoxNegativeButtonClicked_Handler += value;
            }
            remove
            {
                OnMessageBoxNegativeButtonClicked_Handler -= value;
            }
        }
    #endregion

    #region RATE IT DIALOG HANDLERS
		/// <summary>
		/// Rate-it events pass no arguments; the callback is forwarded as it arrives.
		/// </summary>
		private static OnRateItDialogPositiveButtonClicked_Delegate OnRateItDialogPositiveButtonClicked_Handler;
		public static event OnRateItDialogPositiveButtonClicked_Delegate OnRateItDialogPositiveButtonClicked
		{
			add{
				OnRateItDialogPositiveButtonClicked_Handler += value;
			}
			remove{
				OnRateItDialogPositiveButtonClicked_Handler -= value;
			}
		}
		
		private static OnRateItDialogNeutralButtonClicked_Delegate OnRateItDialogNeutralButtonClicked_Handler;
		public static event OnRateItDialogNeutralButtonClicked_Delegate OnRateItDialogNeutralButtonClicked
		{
			add{
				OnRateItDialogNeutralButtonClicked_Handler += value;
			}
			remove{
				OnRateItDialogNeutralButtonClicked_Handler -= value;
			}
		}
		
		private static OnRateItDialogNegativeButtonClicked_Delegate OnRateItDialogNegativeButtonClicked_Handler;
		public static event OnRateItDialogNegativeButtonClicked_Delegate OnRateItDialogNegativeButtonClicked
		{
			add{
				OnRateItDialogNegativeButtonClicked_Handler += value;
			}
			remove{
				OnRateItDialogNegativeButtonClicked_Handler -= value;
			}
		}
    #endregion

    #region TEXT INPUT HANDLERS
        /// <summary>
        /// Raised only from the Android branch of act_onTextInputDialogOkPressed, after the id and
        /// the unescaped input are split out.
        /// </summary>
        private static OnTextInputDialogOKButtonClicked_Delegate OnTextInputDialogOKButtonClicked_Handler;
        public static event OnTextInputDialogOKButtonClicked_Delegate OnTextInputDialogOKButtonClicked
        {
            add
            {
                OnTextInputDialogOKButtonClicked_Handler += value;
            }
            remove
            {
                OnTextInputDialogOKButtonClicked_Handler -= value;
            }
        }
    
        private static OnTextInputDialogCancelButtonClicked_Delegate OnTextInputDialogCancelButtonClicked_Handler;
        public static event OnTextInputDialogCancelButtonClicked_Delegate OnTextInputDialogCancelButtonClicked
        {
            add
            {
                OnTextInputDialogCancelButtonClicked_Handler += value;
            }
            remove
            {
                OnTextInputDialogCancelButtonClicked_Handler -= value;
            }
        }
    #endregion

    #region LOGIN HANDLERS
        /// <summary>
        /// Raised only on Android, with the username and password unescaped from the incoming
        /// message.
        /// </summary>
        private static OnLoginDialogOKButtonClicked_Delegate OnLoginDialogOKButtonClicked_Handler;
        public static event OnLoginDialogOKButtonClicked_Delegate OnLoginDialogOKButtonClicked
        {
            add
            {
                OnLoginDialogOKButtonClicked_Handler += value;
            }
            remove
            {
                OnLoginDialogOKButtonClicked_Handler -= value;
            }
        }
    
        private static OnLoginDialogCancelButtonClicked_Delegate OnLoginDialogCancelButtonClicked_Handler;
        public static event OnLoginDialogCancelButtonClicked_Delegate OnLoginDialogCancelButtonClicked
        {
            add
            {
                OnLoginDialogCancelButtonClicked_Handler += value;
            }
            remove
            {
                OnLoginDialogCancelButtonClicked_Handler -= value;
            }
        }
    #endregion

    #region OPEN WEB HANDLERS
        private static OnOpenWebConfirmDialogOKButtonClicked_Delegate OnOpenWebConfirmDialogOKButtonClicked_Handler;
        public static event OnOpenWebConfirmDialogOKButtonClicked_Delegate OnOpenWebConfirmDialogOKButtonClicked
        {
            add
            {
                OnOpenWebConfirmDialogOKButtonClicked_Handler += value;
            }
            remove
            {
                OnOpenWebConfirmDialogOKButtonClicked_Handler -= value;
            }
        }
    
        private static OnOpenWebConfirmDialogCancelButtonClicked_Delegate OnOpenWebConfirmDialogCancelButtonClicked_Handler;
        public static event OnOpenWebConfirmDialogCancelButtonClicked_Delegate OnOpenWebConfirmDialogCancelButtonClicked
        {
            add
            {
                OnOpenWebConfirmDialogCancelButtonClicked_Handler += value;
            }
            remove
            {
                OnOpenWebConfirmDialogCancelButtonClicked_Handler -= value;
            }
        }
    #endregion
    
    #region LOCATION SERVICE HANDLERS
		/// <summary>
		/// Raised on Android only. On a malformed message, subscribers still get 0.0 for both
		/// coordinates.
		/// </summary>
		private static OnGPSLocationChanged_Delegate OnGPSLocationChanged_Handler;
		public static event OnGPSLocationChanged_Delegate OnGPSLocationChanged
		{
			add{
				OnGPSLocationChanged_Handler += value;
			}
			remove{
				OnGPSLocationChanged_Handler -= value;
			}
		}
		
		private static OnGPSProviderDisabled_Delegate OnGPSProviderDisabled_Handler;
		public static event OnGPSProviderDisabled_Delegate OnGPSProviderDisabled
		{
			add{
				OnGPSProviderDisabled_Handler += value;
			}
			remove{
				OnGPSProviderDisabled_Handler -= value;
			}
		}
		
		private static OnGPSProviderEnabled_Delegate OnGPSProviderEnabled_Handler;
		public static event OnGPSProviderEnabled_Delegate OnGPSProviderEnabled
		{
			add{
				OnGPSProviderEnabled_Handler += value;
			}
			remove{
				OnGPSProviderEnabled_Handler -= value;
			}
		}
		
		/// <summary>
		/// Provider and status are passed through as raw strings, with no unescaping.
		/// </summary>
		private static OnGPSStatusChanged_Delegate OnGPSStatusChanged_Handler;
		public static event OnGPSStatusChanged_Delegate OnGPSStatusChanged
		{
			add{
				OnGPSStatusChanged_Handler += value;
			}
			remove{
				OnGPSStatusChanged_Handler -= value;
			}
		}
    #endregion

    #region MEDIA HANDLERS
		/// <summary>
		/// Raised on Android and iOS only, and only when the message had at least four parts.
		/// </summary>
		private static OnAudioItemInfoArrived_Delegate OnAudioItemInfoArrived_Handler;
		public static event OnAudioItemInfoArrived_Delegate OnAudioItemInfoArrived
		{
			add
			{
				OnAudioItemInfoArrived_Handler += value;
			}
			remove
			{
				OnAudioItemInfoArrived_Handler -= value;
			}
		}
		
		private static OnVideoItemInfoArrived_Delegate OnVideoItemInfoArrived_Handler;
		public static event OnVideoItemInfoArrived_Delegate OnVideoItemInfoArrived
		{
			add
			{
				OnVideoItemInfoArrived_Handler += value;
			}
			remove
			{
				OnVideoItemInfoArrived_Handler -= value;
			}
		}
    
		private static OnSingleNewMediaScanned_Delegate OnSingleNewMediaScanned_Handler;
		public static event OnSingleNewMediaScanned_Delegate OnSingleNewMediaScanned
		{
			add
			{
				OnSingleNewMediaScanned_Handler += value;
			}
			remove
			{
				OnSingleNewMediaScanned_Handler -= value;
			}
		}
		
		/// <summary>
		/// Also raised directly by yieldCaptureScreenShot with the full path of the PNG it just
		/// wrote.
		/// </summary>
		private static OnScreenShotCaptured_Delegate OnScreenShotCaptured_Handler;
		public static event OnScreenShotCaptured_Delegate OnScreenShotCaptured
		{
			add
			{
				OnScreenShotCaptured_Handler += value;
			}
			remove
			{
				OnScreenShotCaptured_Handler -= value;
			}
		}
    #endregion

    #region WEBVIEW HANDLERS
		private static OnLinkTappedInWebView_Delegate OnLinkTappedInWebView_Handler;
		public static event OnLinkTappedInWebView_Delegate OnLinkTappedInWebView
		{
			add
			{
				OnLinkTappedInWebView_Handler += value;
			}
			remove
			{
				OnLinkTappedInWebView_Handler -= value;
			}
		}

		/// <summary>
		/// Carries the method name and one parameter split from the web-view message; any parts
		/// after the second are dropped.
		/// </summary>
		private static OnFunctionCalledFromJSInWebView_Delegate OnFunctionCalledFromJSInWebView_Handler;
		public static event OnFunctionCalledFromJSInWebView_Delegate OnFunctionCalledFromJSInWebView
		{
			add
			{
				OnFunctionCalledFromJSInWebView_Handler += value;
			}
			remove
			{
				OnFunctionCalledFromJSInWebView_Handler -= value;
			}
		}
    #endregion

    #region SMS HANDLERS
		/// <summary>
		/// The sent and delivered SMS events carry nothing; only the send failure passes an error
		/// string.
		/// </summary>
		private static OnSmsSent_Delegate OnSmsSent_Handler;
		public static event OnSmsSent_Delegate OnSmsSent
		{
			add{
				OnSmsSent_Handler += value;
			}
			remove{
				OnSmsSent_Handler -= value;
			}
		}

		private static OnFailedToSendSms_Delegate OnFailedToSendSms_Handler;
		public static event OnFailedToSendSms_Delegate OnFailedToSendSms
		{
			add{
				OnFailedToSendSms_Handler += value;
			}
			remove{
				OnFailedToSendSms_Handler -= value;
			}
		}

		private static OnSmsDelivered_Delegate OnSmsDelivered_Handler;
		public static event OnSmsDelivered_Delegate OnSmsDelivered
		{
			add{
				OnSmsDelivered_Handler += value;
			}
			remove{
				OnSmsDelivered_Handler -= value;
			}
		}

		private static OnFailedToDeliverSms_Delegate OnFailedToDeliverSms_Handler;
		public static event OnFailedToDeliverSms_Delegate OnFailedToDeliverSms
		{
			add{
				OnFailedToDeliverSms_Handler += value;
			}
			remove{
				OnFailedToDeliverSms_Handler -= value;
			}
		}
    #endregion
    #endregion

    //GENERAL
    private static bool _instanceFound = false;
    
    /// <summary>
    /// Keeps a single agent. The static flag marks the first instance, and any later copy destroys
    /// its own game object and returns before touching the name or persistence.
    /// </summary>
    private void Awake() 
    {
		if( _instanceFound )
		{
			Destroy(gameObject);
			return;
		}
		
		_instanceFound = true;
		// Renaming the object to the class name, NativeToolboxAgent, gives the single instance a
		// fixed name that calls can be addressed to.
		gameObject.name = GetType().ToString();
		// Passing the component keeps its game object alive across scene loads, so subscribers and
		// later callbacks still have a target.
		DontDestroyOnLoad(this);
    }
    
    #region BROADCASTED EVENT HANDLERS
    #region MESSAGE BOX
    /// <summary>
    /// Each act_ method below is private and, apart from act_onScreenShotCaptured, is not called
    /// within this class. Each takes one raw string or nothing, the form used for calls made by
    /// name, and forwards it. The null check means a callback with no subscribers is dropped
    /// silently.
    /// </summary>
    private void act_onMessageBoxPositivePressed(string id)
    {
        if( OnMessageBoxPositiveButtonClicked_Handler != null )
        {
            OnMessageBoxPositiveButtonClicked_Handler(id);
        }
    }
    
    private void act_onMessageBoxNeutralPressed(string id)
    {
        if( OnMessageBoxNeutralButtonClicked_Handler != null )
        {
            OnMessageBoxNeutralButtonClicked_Handler(id);
        }
    }

    private void act_onMessageBoxNegativePressed(string id)
    {
        if( OnMessageBoxNegativeButtonClicked_Handler != null )
        {
            OnMessageBoxNegativeButtonClicked_Handler(id);
        }
    }
    #endregion
    
    #region RATE IT DIALOG
    private void act_onRateItDialogPositivePressed()
    {
        if( OnRateItDialogPositiveButtonClicked_Handler != null )
        {
            OnRateItDialogPositiveButtonClicked_Handler();
        }
    }
    
    private void act_onRateItDialogNeutralPressed()
    {
        if( OnRateItDialogNeutralButtonClicked_Handler != null )
        {
            OnRateItDialogNeutralButtonClicked_Handler();
        }
    }
    
    private void act_onRateItDialogNegativePressed()
    {
        if( OnRateItDialogNegativeButtonClicked_Handler != null )
        {
            OnRateItDialogNegativeButtonClicked_Handler();
        }
    }
    #endregion
    
    #region TEXT INPUT
    /// <summary>
    /// Android delivers the id and the text in one string, split on the Android item delimiter; for
    /// example, parts 'dlg1' and 'a%20b' give id 'dlg1' and input 'a b'. With fewer than two parts,
    /// both stay empty but subscribers are still called. On any other platform nothing is raised.
    /// </summary>
    private void act_onTextInputDialogOkPressed(string result)
    {
			if( Application.platform == RuntimePlatform.Android )
			{
				string id 	  = string.Empty;
				string  input = string.Empty;
						
				// StringSplitOptions.None keeps empty parts, so an empty id or empty input still
				// sits at its own index.
				string[] args = result.Split( new string[]{NativeToolboxAndroid.ItemDelimiter}, StringSplitOptions.None);
				if( args.Length > 1 )
				{
					// Only the user text is percent-unescaped; the id is taken as it arrives.
					id 	  =        args[0];
					input = Uri.UnescapeDataString(args[1]);
				}
				
				if( OnTextInputDialogOKButtonClicked_Handler != null )
					OnTextInputDialogOKButtonClicked_Handler(id, input);
			}
    }
    
    private void act_onTextInputDialogCancelPressed(string id)
    {
        if( OnTextInputDialogCancelButtonClicked_Handler != null )
        {
            OnTextInputDialogCancelButtonClicked_Handler(id);
        }
    }
    #endregion
    
    #region LOGIN
    /// <summary>
    /// Same shape as the text-input handler, but it needs three parts: id, username and password.
    /// With two or fewer, all three stay empty and subscribers are still called. For example, parts
    /// 'login', 'me%40x' and 'p%26w' give username 'me@x' and password 'p&amp;w'.
    /// </summary>
    private void act_onLoginDialogOkPressed(string result)
    {
			if( Application.platform == RuntimePlatform.Android )
			{
				string id  	     = string.Empty;
				string username	 = string.Empty;
				string password = string.Empty;

				string[] args = result.Split( new string[]{NativeToolboxAndroid.ItemDelimiter}, 
											  StringSplitOptions.None);

				if( args.Length > 2 )
				{
					id 		 =        args[0];
					username = Uri.UnescapeDataString(args[1]);
					password = Uri.UnescapeDataString(args[2]);
				}
							
				if( OnLoginDialogOKButtonClicked_Handler != null )
				{
				    OnLoginDialogOKButtonClicked_Handler(id, username, password);
				}
			}
    }
    
    private void act_onLoginDialogCancelPressed(string id)
    {
        if( OnLoginDialogCancelButtonClicked_Handler != null )
        {
            OnLoginDialogCancelButtonClicked_Handler(id);
        }
    }
    #endregion
    
    #region OPEN WEB
    private void act_onOpenWebConfirmDialogOkPressed(string id)
    {
        if( OnOpenWebConfirmDialogOKButtonClicked_Handler != null )
        {
            OnOpenWebConfirmDialogOKButtonClicked_Handler(id);
        }
    }

    private void act_onOpenWebConfirmDialogCancelPressed(string id)
    {
        if( OnOpenWebConfirmDialogCancelButtonClicked_Handler != null )
        {
            OnOpenWebConfirmDialogCancelButtonClicked_Handler(id);
        }
    }
    #endregion
    
    #region LOCATION SERVICE
		/// <summary>
		/// Android sends latitude then longitude as text in one string. TryParse uses the current
		/// culture's number format and sets its output to 0.0 when it fails, so a bad part becomes
		/// 0.0 instead of throwing. Fewer than two parts leaves both at 0.0, and the event still
		/// fires.
		/// </summary>
		private void act_onLocationChanged(string result)
		{
				if( Application.platform == RuntimePlatform.Android )
				{
				    double latitude   = 0.0;
				    double longitude = 0.0;
				    
					string[] args = result.Split( new string[]{NativeToolboxAndroid.ItemDelimiter}, StringSplitOptions.None);
					
					if( args.Length > 1 )
					{
						double.TryParse(args[0], out latitude);
						double.TryParse(args[1], out longitude);
					}
										
					if( OnGPSLocationChanged_Handler != null )
						OnGPSLocationChanged_Handler(latitude, longitude);
				}
		}
		
		/// <summary>
		/// Provider strings are passed straight through; this handler and the next have no platform
		/// check.
		/// </summary>
		private void act_onProviderDisabled(string provider)
		{
				if( OnGPSProviderDisabled_Handler != null )
					OnGPSProviderDisabled_Handler(provider);
		}
		
		private void act_onProviderEnabled(string provider)
		{
				if( OnGPSProviderEnabled_Handler != null )
					OnGPSProviderEnabled_Handler(provider);
		}
		
		/// <summary>
		/// Splits provider and status from one Android string. With fewer than two parts, both are
		/// empty but the event still fires.
		/// </summary>
		private void act_onStatusChanged(string result)
		{
				if( Application.platform == RuntimePlatform.Android )
				{
					string provider = string.Empty;
					string status = string.Empty;
						
					string[] args = result.Split( new string[]{NativeToolboxAndroid.ItemDelimiter}, StringSplitOptions.None);
					if( args.Length > 1 )
					{
						provider =        args[0];
						status   =        args[1];
					}
						
					if( OnGPSStatusChanged_Handler != null )
						OnGPSStatusChanged_Handler(provider, status);
				}
		}
		#endregion
		
    #region MEDIA
        /// <summary>
        /// Builds an AudioFileInfo from a delimited string of title, artist, duration and URI, plus
        /// an optional fifth art-file part on Android only. A null string or fewer than four parts
        /// raises no event. Android splits on the Android item delimiter and iOS on '|||'; other
        /// platforms raise nothing.
        /// </summary>
        private void act_onAudioInfoArrived(string result)
        {
				if( Application.platform == RuntimePlatform.Android )
				{
					AudioFileInfo fileInfo = null;

					if( result != null )
					{
						string[] args = result.Split(new string[]{NativeToolboxAndroid.ItemDelimiter}, StringSplitOptions.None);

						// Four parts are required; a fifth is optional.
						if( args.Length > 3 )
						{
							fileInfo = new AudioFileInfo();

							fileInfo.title    = Uri.UnescapeDataString(args[0]);    //title
							fileInfo.artist   = Uri.UnescapeDataString(args[1]);    //artist
							
							float  duration = 0.0f;
							// An unparsable duration leaves the default 0.0 in the info object
							// instead of failing the whole item.
							if (float.TryParse(args[2], out duration))
								fileInfo.duration = duration;   	    	     //duration

							string uri    = Uri.UnescapeDataString(args[3]);    //uri  
							// Strips the '/mnt' prefix but keeps the slash after it: count is 5,
							// so Substring(4) turns '/mnt/sdcard/a.mp3' into '/sdcard/a.mp3'.
							int    count  = "/mnt/".Length;
							if (uri.StartsWith("/mnt/")) 
							    uri = uri.Substring(count-1);
							
							fileInfo.uri  = uri;
							
							// The art path is stored without unescaping, unlike the other text
							// parts.
							if (args.Length > 4)
								fileInfo.artFile = args[4];                      //art file path
						}
						
						if( OnAudioItemInfoArrived_Handler != null && fileInfo != null )
							OnAudioItemInfoArrived_Handler(fileInfo);
					}
				}
    			else if( Application.platform == RuntimePlatform.IPhonePlayer )
    			{
    				AudioFileInfo fileInfo = null;

    				if( result != null )
    				{
    					// iOS messages use a fixed three-character delimiter and carry no art
    					// path. Their URI is kept without the '/mnt/' trimming.
    					string[] args = result.Split(new string[]{"|||"}, StringSplitOptions.None);

    					if( args.Length > 3 )
    					{
    						fileInfo = new AudioFileInfo();

    						fileInfo.title    = Uri.UnescapeDataString(args[0]);    //title
    						fileInfo.artist   = Uri.UnescapeDataString(args[1]);    //artist
    						
    						float  duration = 0.0f;
    						if (float.TryParse(args[2], out duration))
    							fileInfo.duration = duration;   	    	     //duration

    						string uri    = Uri.UnescapeDataString(args[3]);    //uri
    						fileInfo.uri  = uri;
    					}
    					
    					if( OnAudioItemInfoArrived_Handler != null && fileInfo != null )
    						OnAudioItemInfoArrived_Handler(fileInfo);
    				}
    			}
        }
    
        /// <summary>
        /// Same parsing as act_onAudioInfoArrived, but into a VideoFileInfo and without any
        /// art-file part.
        /// </summary>
        private void act_onVideoInfoArrived(string result)
        {
				if( Application.platform == RuntimePlatform.Android )
				{
					VideoFileInfo fileInfo = null;

					if( result != null )
					{
						string[] args = result.Split(new string[]{NativeToolboxAndroid.ItemDelimiter}, StringSplitOptions.None);

						if( args.Length > 3 )
						{
							fileInfo = new VideoFileInfo();

							fileInfo.title    = Uri.UnescapeDataString(args[0]);    	 //title
							fileInfo.artist   = Uri.UnescapeDataString(args[1]);     //artist

							float  duration = 0.0f;
							if (float.TryParse(args[2], out duration))
								fileInfo.duration = duration;   	    	     	 //duration

							string uri    = Uri.UnescapeDataString(args[3]);    	 //uri  
							int    count  = "/mnt/".Length;
							// Same trimming as for audio: '/mnt/ext/v.mp4' becomes '/ext/v.mp4'.
							if (uri.StartsWith("/mnt/")) 
							    uri = uri.Substring(count-1);

							fileInfo.uri  = uri;
						}
						
						if( OnVideoItemInfoArrived_Handler != null && fileInfo != null )
							OnVideoItemInfoArrived_Handler(fileInfo);
					}
				}
    			else if( Application.platform == RuntimePlatform.IPhonePlayer )
    			{
    				VideoFileInfo fileInfo = null;

    				if( result != null )
    				{
    					string[] args = result.Split(new string[]{"|||"}, StringSplitOptions.None);

    					if( args.Length > 3 )
    					{
    						fileInfo = new VideoFileInfo();

    						fileInfo.title    = Uri.UnescapeDataString(args[0]);    	 //title
    						fileInfo.artist   = Uri.UnescapeDataString(args[1]);         //artist

    						float  duration = 0.0f;
    						if (float.TryParse(args[2], out duration))
    							fileInfo.duration = duration;   	    	     	 //duration

    						string uri    = Uri.UnescapeDataString(args[3]);    	 //uri  
    						
    						fileInfo.uri  = uri;
    					}
    					
    					if( OnVideoItemInfoArrived_Handler != null && fileInfo != null )
    						OnVideoItemInfoArrived_Handler(fileInfo);
    				}
    			}
        }
    
    	/// <summary>
    	/// Passes the scanned file path through unchanged, with no platform check.
    	/// </summary>
    	private void act_onSingleNewMediaScanned(string filePath)
    	{
			if( OnSingleNewMediaScanned_Handler != null )
				OnSingleNewMediaScanned_Handler(filePath);
    	}

    	private void act_onScreenShotCaptured(string filePath)
    	{
			if( OnScreenShotCaptured_Handler != null )
				OnScreenShotCaptured_Handler(filePath);
    	}
    #endregion
    
    #region WEBVIEW
    private void act_onLinkTappedInWebView(string link)
    {
		if( OnLinkTappedInWebView_Handler != null )
			OnLinkTappedInWebView_Handler(link);
    }

    /// <summary>
    /// Splits the web-view message into method and parameter using the Android delimiter on every
    /// platform. A null message is ignored, fewer than two parts raises nothing, extra parts are
    /// dropped, and neither part is unescaped. For example, parts 'showScore' and '42' give method
    /// 'showScore' and param '42'.
    /// </summary>
    private void act_onFunctionCalled(string data)
    {
		if( data == null )
			return;
		
		string[] args = data.Split( new string[]{NativeToolboxAndroid.ItemDelimiter}, StringSplitOptions.None);
		
		if( args.Length > 1 )
		{
		    string method = args[0];
		    string param  = args[1];
		
		    if( OnFunctionCalledFromJSInWebView_Handler != null )
		        OnFunctionCalledFromJSInWebView_Handler(method, param);
		}
    }
    #endregion
    
    #region SMS
    private void act_onSmsSent()
    {
        if( OnSmsSent_Handler != null )
            OnSmsSent_Handler();
    }
    
    /// <summary>
    /// The error text is forwarded as received.
    /// </summary>
    private void act_onFailedToSendSms(string err)
    {
        if( OnFailedToSendSms_Handler != null )
            OnFailedToSendSms_Handler(err);
    }
    
    private void act_onSmsDelivered()
    {
        if( OnSmsDelivered_Handler != null )
            OnSmsDelivered_Handler();
    }
    
    private void act_onFailedToDeliverSms()
    {
        if( OnFailedToDeliverSms_Handler != null )
            OnFailedToDeliverSms_Handler();
    }
    #endregion
    #endregion
    
    #region SHARING METHODS
    /// <summary>
    /// Expects parms[0] as the file name and an optional parms[1] as the share subject; a missing
    /// or null subject becomes empty. A null or empty array, or a null, empty or whitespace-only
    /// name, starts nothing.
    /// </summary>
    private void ShareScreenShot(string[] parms)
    {
        string fileName = string.Empty;
        if( parms != null && parms.Length > 0 )
        {
            fileName = parms[0];
            if( fileName != null )
                fileName = fileName.Trim();
            
            string subject = "";
            if( parms.Length > 1 )
                subject = parms[1];

			if( subject == null )
                subject = "";
                    
            if( fileName != null && fileName.Length > 0 )
                StartCoroutine( yieldShareScreenShot(fileName, subject) );
        }
    }
    
    /// <summary>
    /// Waiting for the end of the frame lets rendering finish before ReadPixels copies the screen.
    /// The PNG is written to disk first because the platform share takes a file path, not bytes. On
    /// platforms other than Android and iOS the file is only written.
    /// </summary>
    IEnumerator yieldShareScreenShot(string fileName, string subject)
    {
        yield return new WaitForEndOfFrame();
        
        byte[] screenBytes = CaptureScreen( new Rect(0, 0, Screen.width, Screen.height), 0, 0 );
        if( screenBytes != null && screenBytes.Length > 0 )
        {
            //Ensure the file extension is .png to signify this is a png screenshot
            string[] parts = fileName.Split(new string[]{"."}, StringSplitOptions.None);
            // Only the text after the last dot is checked, case-insensitively: 'shot' becomes
            // 'shot.png', 'shot.jpg' becomes 'shot.jpg.png', and 'shot.PNG' stays as it is.
            string ext = parts[parts.Length-1];
            ext = ext.ToLower();
            
            if( !ext.Equals("png") )
                fileName += ".png";
                
            // Files land under the persistent data path, and WriteAllBytes overwrites any existing
            // file of the same name.
            string filePath = Path.Combine( Application.persistentDataPath, fileName );
            File.WriteAllBytes( filePath, screenBytes );

				if( Application.platform == RuntimePlatform.Android )
					NativeToolboxAndroid.MediaKit.ShareImage( filePath, subject );
				else if( Application.platform == RuntimePlatform.IPhonePlayer )
					NativeToolboxIOS.MediaKit.ShareImage( filePath, subject );
        }
    }
    #endregion
    
    #region SCREENSHOT METHODS
    /// <summary>
    /// Same argument rules as ShareScreenShot, but only parms[0], the file name, is used.
    /// </summary>
    private void CaptureScreenShot(string[] parms)
    {
        string fileName = string.Empty;
        if( parms != null && parms.Length > 0 )
        {
            fileName = parms[0];
            if( fileName != null )
                fileName = fileName.Trim();
                
            if( fileName != null && fileName.Length > 0 )
                StartCoroutine( yieldCaptureScreenShot(fileName) );
        }
    }
    
    /// <summary>
    /// Same capture and naming as the share coroutine. The capture event is raised with the saved
    /// path before the file is passed to the platform media scan.
    /// </summary>
    IEnumerator yieldCaptureScreenShot(string fileName)
    {
        yield return new WaitForEndOfFrame();
        
        byte[] screenBytes = CaptureScreen( new Rect(0, 0, Screen.width, Screen.height), 0, 0 );
        if( screenBytes != null && screenBytes.Length > 0 )
        {
            //Ensure the file extension is .png to signify this is a png screenshot
            string[] parts = fileName.Split(new string[]{"."}, StringSplitOptions.None);
            string ext = parts[parts.Length-1];
            ext = ext.ToLower();
            
            if( !ext.Equals("png") )
                fileName += ".png";
                
            string filePath = Path.Combine( Application.persistentDataPath, fileName );
            File.WriteAllBytes( filePath, screenBytes );
            
            // Called directly rather than through a native callback, so subscribers get the event
            // inside this coroutine step.
            act_onScreenShotCaptured(filePath);
            
				if( Application.platform == RuntimePlatform.Android )
					NativeToolboxAndroid.MediaKit.ScanSingleNewMedia( filePath );
				else if( Application.platform == RuntimePlatform.IPhonePlayer )
					NativeToolboxIOS.MediaKit.ScanSingleNewMedia( filePath );
        }
    }

    /// <summary>
    /// Reads captureZone from the current render target into a new RGB24 texture without mipmaps,
    /// at offset (destX, destY), then encodes it as PNG. The texture is sized as the zone plus the
    /// offset so the copied block fits; for example, a 1080x1920 zone with offsets 0 and 0 gives a
    /// 1080x1920 texture. It must run after rendering, which the coroutines ensure by waiting for
    /// the end of the frame.
    /// </summary>
    private byte[] CaptureScreen(Rect captureZone, int destX, int destY)
    {
        Texture2D screenShot = new Texture2D(Mathf.RoundToInt(captureZone.width)+destX,
                                             Mathf.RoundToInt(captureZone.height)+destY,
                                             TextureFormat.RGB24, 
                                             false);

        screenShot.ReadPixels(captureZone, destX, destY, false);
        screenShot.Apply();
        
        byte[] bytes = screenShot.EncodeToPNG();
        // The texture is destroyed right after encoding, because each capture allocates a
        // screen-sized texture that would otherwise stay in memory.
        Destroy(screenShot);
        return bytes;
    }
    #endregion
}
