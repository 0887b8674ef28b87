using System;
using System.Runtime.InteropServices;

// Types shared by the camera controller (Dslr) and the program.

namespace DslrControl
{
	public delegate void stringEventHandler(string text);
	public delegate void exceptionEventHandler(Exception err);
	public delegate void simpleEventHandler();
	public delegate void intEventHandler(int value);

	public struct valueNomDenom_t
	{
		public int nom;
		public int denom;
	}

	/// <summary>
	/// A raw camera command from the debug panel: [cmd1 cmd2] with dataCnt of data1..data4.
	/// </summary>
	public struct commandTestDataT
	{
		public int cmd1;
		public int cmd2;
		public int dataCnt;
		public int data1;
		public int data2;
		public int data3;
		public int data4;
	}

	public enum shutterFunction
	{
		focuseOnly,
		shutterOnly,
		focuseAndShutter
	}

	/// <summary>
	/// Exposure mode as the camera reports it in the status.
	/// </summary>
	public enum exposureMode
	{
		Program = 0,
		Green = 3,
		TV = 4,
		AV = 5,
		Manual = 8,
		Bulb = 9,
		TAv = 13,
		Sens = 15,
		X_Sync = 16
	}

	/// <summary>
	/// Exposure mode in the order the camera's set command [18 01] takes it.
	/// </summary>
	public enum userExposureMode
	{
		Green,
		Program,
		Sens,
		TV,
		AV,
		TAv,
		Manual,
		Bulb,
		X_Sync,
		userExposureModeMax
	}

	public class exposureModeValue
	{
		public const int canon_shoot_modeP = 0;
		public const int canon_shoot_modeGREEN = 3;
		public const int canon_shoot_modeTV = 4;
		public const int canon_shoot_modeAV = 5;
		public const int canon_shoot_modeMANUAL = 8;
		public const int canon_shoot_modeBULB = 9;
		public const int canon_shoot_modeTAV = 13;
	}

	public class imageFormatValue
	{
		public const int canon_shoot_imageFormatJpeg = 0;
		public const int canon_shoot_imageFormatRaw = 1;
		public const int canon_shoot_imageFormatBoth = 2;
	}

	public class cameraCommonIndexValue
	{
		public const int canon_common_index_whiteBalance_Auto = 0;
		public const int canon_common_index_whiteBalance_Kelvin = 12;
		public const int canon_common_index_whiteBalance_SetKelvin = 14;
	}

	public class bracketingValue_t
	{
		public const int canon_common_bracket_Off = 0;
	}

	public class driveValue_t
	{
		public const int canon_drive_single = 0;
	}

	public class focusPointValue
	{
		public const int canon_sdk_focus_point_auto_selection_multi = 0;
		public const int canon_sdk_focus_point_manual_selection_multi = 1;
		public const int canon_sdk_focus_point_center = 2;
		public const int canon_sdk_focus_point_auto_selection11 = 3;
	}

	public class AEModeSelectValue
	{
		public const int canon_sdk_ae_mode_select_multi = 0;
		public const int canon_sdk_ae_mode_select_center_weight = 1;
		public const int canon_sdk_ae_mode_select_spot = 2;
	}

	public class sdkValue
	{
		public const int canon_sdk_value_Off = 0;
	}

	/// <summary>
	/// The camera's state as the model class parses it from the full status.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class status_t
	{
		public bool connected;
		public bool disconnectedFromProgram;
		public valueNomDenom_t aperture;
		public valueNomDenom_t shutterSpeed;
		public valueNomDenom_t exposureCompensation;
		public valueNomDenom_t lensMinAperture;
		public valueNomDenom_t lensMaxAperture;
		public valueNomDenom_t focalLength;
		public int bufmask;
		public int userMode;
		public int exposureMode;
		public int iso;
		public int isoManual;
		public int isoAutoMin;
		public int isoAutoMax;
		public int isoSteps;
		public int evSteps;
		public int extendedIso;
		public int whiteBalance;
		public int whiteBalanceAdjGM;
		public int whiteBalanceAdjBA;
		public int whiteBalanceTemp;
		public int flashMode;
		public int flashCompensation;
		public int driveMode;
		public int bracketingMode;
		public int bracketingValue;
		public int bracketingCount;
		public int imageFormat;
		public int rawFormat;
		public int jpegResolution;
		public int jpegQuality;
		public int jpegImageMode;
		public int jpegSaturation;
		public int jpegSharpness;
		public int jpegContrast;
		public int jpegHue;
		public int colorProfile;
		public int AEMode;
		public int focusMode;
		public int afPoint;
		public int focused;
		public int exposureLock;
		public int exposureMeterForManualMode;
		public int mirror;
		public int shakeReduction;
		public int operationState;
		public int lensID1;
		public int lensID2;
	}

	/// <summary>
	/// One SCSI exchange with the camera: an 8-byte CDB with data going out or coming in.
	/// </summary>
	public interface IScsiTransport
	{
		/// <summary>Looks for the camera; false when none is attached.</summary>
		bool Open();
		void Close();
		/// <summary>
		/// Sends the CDB; data is written to the camera when toDevice, else filled from it.
		/// Throws IOException when the camera is gone.
		/// </summary>
		void Exchange(byte[] cdb, byte[] data, bool toDevice);
	}
}
