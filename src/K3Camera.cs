/*
 * Configures the K-3: the constructor sets wider ISO and exposure-compensation tables than the
 * other models here and installs fully enabled white-balance and drive masks, the lookups turn
 * setting indices into labels, and parseStatusData reads the K-3 status layout. The constructor
 * body runs after the base constructor, so its assignments replace inherited defaults;
 * flashModeTabMask is not assigned and keeps the base value.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class K3Camera : kCamera {
        /// <summary>
        /// Four labels plus a trailing entry, so valid indices are 0 to 4, one more than the 645D
        /// and K2000.
        /// </summary>
        private string[] k3jpegResolutionTab = {
            "24M", "14M", "6M", "2M", ""
        };

        private string[] k3jpegQualityTab = {
            "* * *", "* *", "*", ""
        };

        /// <summary>
        /// All eighteen white-balance entries are enabled, as are all fourteen drive entries below.
        /// </summary>
        private int[] k3whiteBalanceTabMask = {
            1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
        };

        private int[] k3driveModeTabMask = {
            1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1
        };

        public K3Camera() {
            cameraId = PSLR_ID1_K3;
            cameraName = "K-3";

            // Normal and extended ranges match, 100 to 51200 at every step size.
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 51200);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 51200);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 51200);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 51200);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 51200);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 51200);
            // The bounds are -50 and 50, against -20 and 20 for the 645D and K2000 and -30 and 30
            // for the Q.
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -50, 50);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -50, 50);
            whiteBalanceTabMask = k3whiteBalanceTabMask;
            driveModeTabMask = k3driveModeTabMask;
            // Sets the inherited greenModeFunctionsVal to 0; the other constructors here leave it
            // as inherited.
            greenModeFunctionsVal = 0;
        }

        public override string jpegResolution(int index) { return k3jpegResolutionTab[index]; }
        public override string jpegQuality(int index) { return k3jpegQualityTab[index]; }

        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf) {
            // operationState is set to 0 rather than read from the buffer, so any earlier value in
            // the caller's record is cleared.
            status.operationState = 0;
            // Byte order is reversed from the 645D and K2000: byte 29 is the high byte, so 0x02 at
            // 28 and 0x01 at 29 give 0x0102, which is 258.
            status.bufmask = (statusBuf[29] << 8) | statusBuf[28];
            // From userMode through focused the offsets match the 645D layout.
            status.userMode = getInt32(statusBuf, 36);
            status.flashMode = getInt32(statusBuf, 40);
            status.flashCompensation = getInt32(statusBuf, 44);
            status.exposureCompensation.nom = getInt32(statusBuf, 68);
            status.exposureCompensation.denom = getInt32(statusBuf, 72);
            status.bracketingMode = getInt32(statusBuf, 76);
            status.bracketingValue = getInt32(statusBuf, 80);
            status.driveMode = getInt32(statusBuf, 92);
            status.isoManual = getInt32(statusBuf, 104);
            status.isoAutoMin = getInt32(statusBuf, 108);
            status.isoAutoMax = getInt32(statusBuf, 112);
            status.whiteBalance = getInt32(statusBuf, 116);
            status.whiteBalanceAdjGM = getInt32(statusBuf, 120);
            status.whiteBalanceAdjBA = getInt32(statusBuf, 124);
            status.imageFormat = getInt32(statusBuf, 128);
            status.jpegResolution = getInt32(statusBuf, 132);
            status.jpegQuality = getInt32(statusBuf, 136);
            status.rawFormat = getInt32(statusBuf, 140);
            status.jpegImageMode = getInt32(statusBuf, 144);
            status.jpegSaturation = getInt32(statusBuf, 148);
            status.jpegSharpness = getInt32(statusBuf, 152);
            status.jpegContrast = getInt32(statusBuf, 156);
            status.colorProfile = getInt32(statusBuf, 160);
            status.evSteps = getInt32(statusBuf, 164);
            status.isoSteps = getInt32(statusBuf, 168);
            status.exposureMode = corectExposureValue(getInt32(statusBuf, 180));
            status.AEMode = getInt32(statusBuf, 188);
            status.focusMode = getInt32(statusBuf, 192);
            status.afPoint = getInt32(statusBuf, 196);
            status.mirror = getInt32(statusBuf, 224);
            status.shakeReduction = getInt32(statusBuf, 224);
            status.whiteBalanceTemp = getInt32(statusBuf, 248);
            status.jpegHue = getInt32(statusBuf, 252);
            status.shutterSpeed.nom = getInt32(statusBuf, 268);
            status.shutterSpeed.denom = getInt32(statusBuf, 272);
            status.aperture.nom = getInt32(statusBuf, 276);
            status.aperture.denom = getInt32(statusBuf, 280);
            status.iso = getInt32(statusBuf, 308);
            status.exposureLock = getInt32(statusBuf, 316);
            status.lensMinAperture.nom = getInt32(statusBuf, 324);
            status.lensMinAperture.denom = getInt32(statusBuf, 328);
            status.lensMaxAperture.nom = getInt32(statusBuf, 332);
            status.lensMaxAperture.denom = getInt32(statusBuf, 336);
            status.exposureMeterForManualMode = getInt32(statusBuf, 348);
            status.focused = getInt32(statusBuf, 356);
            // Lens fields start at 400, eight bytes after the 645D's, and the 0x0f mask keeps the
            // low four bits, e.g. 0x37 gives 7.
            status.lensID1 = getInt32(statusBuf, 400) & 0x0f;
            status.lensID2 = getInt32(statusBuf, 412);
            status.focalLength.nom = getInt32(statusBuf, 416);
            status.focalLength.denom = getInt32(statusBuf, 420);
        }
    }
}
