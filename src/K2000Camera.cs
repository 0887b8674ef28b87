/*
 * Supplies the K2000 tables and status-buffer layout: the constructor narrows the shared ISO and
 * exposure-compensation tables and installs white-balance, drive and flash masks, the two lookups
 * map setting indices to labels, and parseStatusData reads each field from a fixed offset.
 * KMCamera derives from this class, so any change here also alters the K-M.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class K2000Camera : kCamera {
        /// <summary>
        /// Three labels plus a trailing entry; an index above 3 throws IndexOutOfRangeException.
        /// </summary>
        private string[] k2000jpegResolutionTab = {
            "10M", "6M", "2M", ""
        };

        private string[] k2000jpegQualityTab = {
            "* * *", "* *", "*", ""
        };

        /// <summary>
        /// Eighteen position-matched flags for the inherited white-balance table; entries 10 to 16
        /// are switched off.
        /// </summary>
        private int[] k2000whiteBalanceTabMask = {
            1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1
        };

        /// <summary>
        /// Fourteen flags; positions 7 and 9 to 12 are 0.
        /// </summary>
        private int[] k2000driveModeTabMask = {
            1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 1
        };

        /// <summary>
        /// Differs from the 645D flash mask only at position 8, which is enabled here.
        /// </summary>
        private int[] k2000flashModeTabMask = {
            1, 1, 0, 0, 0, 1, 1, 0, 1, 1
        };

        public K2000Camera() {
            cameraId = PSLR_ID1_K2000;
            cameraName = "K2000";

            // Normal and extended ranges are identical, 100 to 1600, at every step size.
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -20, 20);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -20, 20);
            whiteBalanceTabMask = k2000whiteBalanceTabMask;
            driveModeTabMask = k2000driveModeTabMask;
            // This runs after the base constructor, so it overrides the base default; only element
            // 0 of the collection is changed.
            flashModeTabMask[0] = k2000flashModeTabMask;
        }

        public override string jpegResolution(int index) { return k2000jpegResolutionTab[index]; }
        public override string jpegQuality(int index) { return k2000jpegQualityTab[index]; }

        /// <summary>
        /// Nothing here writes status.operationState, so through the ref parameter the caller's
        /// earlier value is kept, as are other fields this layout skips.
        /// </summary>
        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf) {
            // Two bytes combined high byte first: 0x00 at 26 and 0x05 at 27 give 5.
            status.bufmask = (statusBuf[26] << 8) | statusBuf[27];
            status.userMode = getInt32(statusBuf, 32);
            status.flashMode = getInt32(statusBuf, 36);
            status.flashCompensation = getInt32(statusBuf, 40);
            status.exposureCompensation.nom = getInt32(statusBuf, 64);
            status.exposureCompensation.denom = getInt32(statusBuf, 68);
            status.bracketingMode = getInt32(statusBuf, 72);
            status.bracketingValue = getInt32(statusBuf, 76);
            status.driveMode = getInt32(statusBuf, 88);
            status.isoManual = getInt32(statusBuf, 100);
            status.isoAutoMin = getInt32(statusBuf, 104);
            status.isoAutoMax = getInt32(statusBuf, 108);
            status.whiteBalance = getInt32(statusBuf, 112);
            status.whiteBalanceAdjGM = getInt32(statusBuf, 116);
            status.whiteBalanceAdjBA = getInt32(statusBuf, 120);
            status.imageFormat = getInt32(statusBuf, 124);
            status.jpegResolution = getInt32(statusBuf, 128);
            status.jpegQuality = getInt32(statusBuf, 132);
            status.rawFormat = getInt32(statusBuf, 136);
            status.jpegImageMode = getInt32(statusBuf, 140);
            status.jpegSaturation = getInt32(statusBuf, 144);
            status.jpegSharpness = getInt32(statusBuf, 148);
            status.jpegContrast = getInt32(statusBuf, 152);
            status.colorProfile = getInt32(statusBuf, 156);
            status.evSteps = getInt32(statusBuf, 160);
            status.isoSteps = getInt32(statusBuf, 164);
            // This is the only field that goes through corectExposureValue.
            status.exposureMode = corectExposureValue(getInt32(statusBuf, 176));
            status.AEMode = getInt32(statusBuf, 184);
            status.focusMode = getInt32(statusBuf, 188);
            status.afPoint = getInt32(statusBuf, 192);
            status.shakeReduction = getInt32(statusBuf, 220);
            status.whiteBalanceTemp = getInt32(statusBuf, 244);
            status.jpegHue = getInt32(statusBuf, 248);

            status.shutterSpeed.nom = getInt32(statusBuf, 264);
            status.shutterSpeed.denom = getInt32(statusBuf, 268);
            status.aperture.nom = getInt32(statusBuf, 272);
            status.aperture.denom = getInt32(statusBuf, 276);
            status.iso = getInt32(statusBuf, 304);
            status.exposureLock = getInt32(statusBuf, 312);
            status.lensMinAperture.nom = getInt32(statusBuf, 320);
            status.lensMinAperture.denom = getInt32(statusBuf, 324);
            status.lensMaxAperture.nom = getInt32(statusBuf, 328);
            status.lensMaxAperture.denom = getInt32(statusBuf, 332);
            status.exposureMeterForManualMode = getInt32(statusBuf, 344);
            // focused is at 356 in the 645D, K-3 and Q layouts too, even though their neighbouring
            // fields sit four bytes later; the lens fields here then start at 368.
            status.focused = getInt32(statusBuf, 356);
            // The 0x0f mask keeps only the low four bits, e.g. 0x1C becomes 12.
            status.lensID1 = getInt32(statusBuf, 368) & 0x0f;
            status.lensID2 = getInt32(statusBuf, 380);
            status.focalLength.nom = getInt32(statusBuf, 384);
            status.focalLength.denom = getInt32(statusBuf, 388);
        }
    }
}
