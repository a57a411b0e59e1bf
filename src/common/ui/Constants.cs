/*
 * Holds static settings shared across the tool: storage folders, user-facing connection status
 * texts, USB IDs for recognising each locator model, and the Neon application flash range.
 */
using System;

namespace solrilin.locators.common.ui
{
	public class Constants
	{
		public Constants()
		{
		}

		/// <summary>
		/// Both folders resolve to the same path under the current user's roaming application data
		/// at startup, so they are static fields rather than constants.
		/// </summary>
		public static String SettingsDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Tagwell Systems";
		public static String DefaultLogDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Tagwell Systems";

		public const String LocatorStatusDisconnected = "Disconnected";
		public const String LocatorStatusInitializing = "Initializing";
		public const String LocatorStatusConnected = "Connected";
		public const String LocatorStatusPortInUse = "Port in use";
		public const String LocatorStatusAccessDenied = "Login required";

		/// <summary>
		/// All models share this vendor ID; only the product IDs below distinguish them.
		/// </summary>
		public const int SolriLinUsbVid = 0x1C40;
		public const int ViperUsbPid = 0x07D4;
		public const int NeonUsbPid = 0x07D5;
		public const int OptimaUsbPid = 0x07D6;
		public const int LightningUsbPid = 0x05F2;
		public const int AuroraUsbPid = 0x05F3;

		public const int NeonAppFlashStart 		= 0x1400;	//5KB Offset
		public const int NeonAppFlashEnd		= 0x3A00;	//14.5KB Offset
		/// <summary>
		/// Worked example: 0x3A00 - 0x1400 = 14848 - 5120 = 9728 bytes (9.5KB).
		/// </summary>
		public const int NeonAppFlashSize		= NeonAppFlashEnd-NeonAppFlashStart;
	}
}
