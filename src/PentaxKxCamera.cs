using System;

namespace PK_Tether 
{
    // This class contains informations about cameras and their capabilities.
    // K-X
    public class PentaxKxCamera : kCamera
    {
        // Jpeg format
        private String[] kxjpegResolutionTab = new String[]{"12M", // 0
												"10M", // 1
												"6M", // 2
												"2M", // 3
												""}; // koniec

        /// <summary>
        /// Three labels, so quality codes 0..2 are valid here. This class does not override
        /// correctJpegQuality.
        /// </summary>
        private String[] kxjpegQualityTab = new String[]{"* * *", // 0
											"* *", // 1
											"*", // 2
											""}; // koniec
        //
        private int[] kxwhiteBalanceTabMask = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1 };
		//
        private int[] kxdriveModeTabMask = { 1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 1 }; // nie ma Cont remote - 7
		//
        //
        public PentaxKxCamera()
            : base()
        {
            cameraId = PSLR_ID1_KX;
            cameraName = "K-X";
            //
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 200, 6400);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 200, 6400);
			//
			isoNormalTab_1ev= getPartTab(allIsoTab_1ev, 200, 6400); 
			//
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 12800);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 12800);
			//
			isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 12800); 
			//
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -30, 30);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -30, 30);
			
            // Replaces the base all-enabled masks. The value/index conversions then skip the
            // disabled modes.
            whiteBalanceTabMask = kxwhiteBalanceTabMask;
            driveModeTabMask = kxdriveModeTabMask;
            //
        }
        //
        // zwraca etykiete jpegResolution wg indeksu z tabliy jpegResolution[] 
        public override String jpegResolution(int index)
        {
            return (kxjpegResolutionTab[index]);
        }
        //
        // zwraca etykiete jpegQuality wg indeksu z tabliy jpegQuality[] 
        public override String jpegQuality(int index)
        {
            return (kxjpegQualityTab[index]);
        }
        //
        // parsowanie ustawien powinno byc w kamera.cpp, ale az tak nie przen asze sie nie spieszy
        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
            // Keeps only the high nibble of byte 15 as the operation state.
            status.operationState = statusBuf[15] & 0xf0;
            //
            status.bufmask = (statusBuf[30] << 8) | statusBuf[31]; // Mask of changed settings: 0 - changed
            //
            status.userMode = getInt32(statusBuf, 36); // 0 - Program, 1 - Green, 2 - Tv, 3 - Av, 4 - TAv, 5 - Sv, 6 - Bulb,
            // 7 - Manual, 8 - X_Sync
            status.flashMode = getInt32(statusBuf, 40); // Manual/Slow, 1 - Manual/RedEye itd
            status.flashCompensation = getInt32(statusBuf, 44); // Flash Compensation
            //
            //			
            // exposureCompensation
            status.exposureCompensation.nom = getInt32(statusBuf, 68); //nominator
            status.exposureCompensation.denom = getInt32(statusBuf, 72); //denominator
            //
            // Bracketing:
            // 0 - off, 1 - on
            status.bracketingMode = getInt32(statusBuf, 76); // 
            // The value is in tenths of an EV per the comment, e.g. 3 means 0.3 EV.
            status.bracketingValue = getInt32(statusBuf, 80); // Value * 0.1 EV   0.3, 0.7, 1, 2 
            status.bracketingCount = getInt32(statusBuf, 88); // no exposures
            //
            // DriveMode:
            status.driveMode = getInt32(statusBuf, 92);
            //
            // ISO:
            status.isoManual = getInt32(statusBuf, 104); //value
            status.isoAutoMin = getInt32(statusBuf, 108); //value
            status.isoAutoMax = getInt32(statusBuf, 112); //value
            //
            // WhiteBalance:
            status.whiteBalance = getInt32(statusBuf, 116); //value
            status.whiteBalanceAdjGM = getInt32(statusBuf, 120); //magnitude value of G-M shift
            status.whiteBalanceAdjBA = getInt32(statusBuf, 124); //magnitude value of B-A shift
            //
            //
            // ImageFormat:
            // 0 - Jpeg, 1 - RAW, 2 - RAW+
            status.imageFormat = getInt32(statusBuf, 128);
            //
            // Jpeg Resolution:
            status.jpegResolution = getInt32(statusBuf, 132);
            //
            // JpegQuality:
            status.jpegQuality = getInt32(statusBuf, 136);

            //
            // RawFormat:
            // 0 - PEF, 1 - DNG
            status.rawFormat = getInt32(statusBuf, 140);
            //
            // Jpeg Images Mode:
            status.jpegImageMode = getInt32(statusBuf, 144);
            //
            // Jpeg Saturation:
            status.jpegSaturation = getInt32(statusBuf, 148);
            //
            // Jpeg Sharpness:
            status.jpegSharpness = getInt32(statusBuf, 152);
            //
            // Jpeg Contrast:
            status.jpegContrast = getInt32(statusBuf, 156);
            //
            // Color Profile:
            status.colorProfile = getInt32(statusBuf, 160);
            // Wartosci dla 1/3EV i 1/2EV
            status.evSteps = getInt32(statusBuf, 164);
            //
            // Wartosci dla 1/3EV i 1/2EV
            status.isoSteps = getInt32(statusBuf, 168);
            //
            // Exposure Mode
            status.exposureMode = corectExposureValue(getInt32(statusBuf, 180));
            //
            // AE Mode = 0 - Multi, 1 - Center weight, 2 - Spot
            status.AEMode = getInt32(statusBuf, 188);
            //
            // focusMode
            // 0 - Manual, 1 - AF-S, 2 - AF-C, 3 - AF-A
            status.focusMode = getInt32(statusBuf, 192);
            //
            // AF Point
            // 0 - Auto5, 1 - Selected, 2 - Center, 3 - Auto11
            status.afPoint = getInt32(statusBuf, 196);
            //
			// white balance temperature while AWB is set 
            status.whiteBalanceTemp = getInt32(statusBuf, 248);
            //
            // Jpeg Hue
            status.jpegHue = getInt32(statusBuf, 252);
            //
            // ShutterSpeed
            status.shutterSpeed.nom = getInt32(statusBuf, 268); //nominator
            status.shutterSpeed.denom = getInt32(statusBuf, 272); //denominator
            //
            // Aperture
            status.aperture.nom = getInt32(statusBuf, 276); //nominator
            status.aperture.denom = getInt32(statusBuf, 280); //denominator
            //
            // ISO
            status.iso = getInt32(statusBuf, 308); //value
            //
            // Exposure Lock
            status.exposureLock = getInt32(statusBuf, 316);
            //
            // Lens minimal aperture
            status.lensMinAperture.nom = getInt32(statusBuf, 324); //nominator
            status.lensMinAperture.denom = getInt32(statusBuf, 328); //denominator
            //
            // Lens max aperture
            status.lensMaxAperture.nom = getInt32(statusBuf, 332); //nominator
            status.lensMaxAperture.denom = getInt32(statusBuf, 336); //denominator
			//
			// 
            status.exposureMeterForManualMode = getInt32(statusBuf, 348); //in comparation to full correct exposure 
			//
			// 
			// AF: focused 0, not focused: 2
			//
            status.focused = getInt32(statusBuf, 356);

            //
            // LensID
            status.lensID1 = getInt32(statusBuf, 392) & 0xf;

            // lensID1 keeps only the low 4 bits of its word. lensID2 is used as read.
            status.lensID2 = getInt32(statusBuf, 404);
			//
            status.focalLength.nom = getInt32(statusBuf, 408); //nominator
            status.focalLength.denom = getInt32(statusBuf, 412); //denominator
            //

        }

        // odczyt ustawien ISO EXT, ponieważ masz osobny komenda w protokole
        public override void readExtendedIsoStatus(ref DslrControl.status_t status)
        {
            // Extended ISO is not in the status buffer, so it is read as a separate setting,
            // number 335 on this model.
            status.extendedIso = pk_tether.dslr.readOneSetting(335);
        }
    }
}
