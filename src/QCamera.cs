/*
 * Configures the Q: the constructor narrows the shared ISO and exposure-compensation tables and
 * installs white-balance and drive masks, the two lookups map setting indices to labels,
 * parseStatusData reads the Q status layout, and readExtendedIsoStatus is replaced by a method
 * that does nothing. flashModeTabMask is not assigned, so the base value stays in force.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class QCamera : kCamera {
        /// <summary>
        /// Four labels and a trailing entry; indices 0 to 4 are valid and anything larger throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string[] qjpegResolutionTab = {
            "12M", "10M", "6M", "2M", ""
        };

        private string[] qjpegQualityTab = {
            "* * *", "* *", "*", ""
        };

        /// <summary>
        /// Eighteen flags; positions 10 to 14 are off, while the K2000 mask also turns off 15 and
        /// 16.
        /// </summary>
        private int[] qwhiteBalanceTabMask = {
            1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1
        };

        /// <summary>
        /// Same as the K2000 drive mask: positions 7 and 9 to 12 are 0.
        /// </summary>
        private int[] qdriveModeTabMask = {
            1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 1
        };

        public QCamera() {
            cameraId = PSLR_ID1_Q;
            cameraName = "Q";

            // The normal range, 200 to 6400, is narrower than the extended range, 100 to 12800, at
            // each step size.
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 200, 6400);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 200, 6400);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 200, 6400);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 12800);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 12800);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 12800);
            // Compensation bounds are -30 and 30 for both step sizes.
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -30, 30);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -30, 30);
            whiteBalanceTabMask = qwhiteBalanceTabMask;
            driveModeTabMask = qdriveModeTabMask;
        }

        public override string jpegResolution(int index) { return qjpegResolutionTab[index]; }
        public override string jpegQuality(int index) { return qjpegQualityTab[index]; }

        /// <summary>
        /// Same offsets as the 645D layout, but this one also reads bracketingCount.
        /// </summary>
        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf) {
            // Byte 15 keeps only its high four bits, e.g. 0xC7 gives 0xC0; bufmask then takes byte
            // 30 as the high byte.
            status.operationState = statusBuf[15] & 0xf0;
            status.bufmask = (statusBuf[30] << 8) | statusBuf[31];
            status.userMode = getInt32(statusBuf, 36);
            status.flashMode = getInt32(statusBuf, 40);
            status.flashCompensation = getInt32(statusBuf, 44);
            status.exposureCompensation.nom = getInt32(statusBuf, 68);
            status.exposureCompensation.denom = getInt32(statusBuf, 72);
            status.bracketingMode = getInt32(statusBuf, 76);
            status.bracketingValue = getInt32(statusBuf, 80);
            // Offset 88 is one the 645D parser skips; driveMode follows at 92.
            status.bracketingCount = getInt32(statusBuf, 88);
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
            // This is the only field passed through corectExposureValue.
            status.exposureMode = corectExposureValue(getInt32(statusBuf, 180));
            status.AEMode = getInt32(statusBuf, 188);
            status.focusMode = getInt32(statusBuf, 192);
            status.afPoint = getInt32(statusBuf, 196);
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
            // The 0x0f mask keeps the low four bits, e.g. 0x2B gives 11.
            status.lensID1 = getInt32(statusBuf, 392) & 0x0f;
            status.lensID2 = getInt32(statusBuf, 404);
            status.focalLength.nom = getInt32(statusBuf, 408);
            status.focalLength.denom = getInt32(statusBuf, 412);
        }

        /// <summary>
        /// With this empty override, a call on a Q camera leaves status unchanged and does not run
        /// the base version.
        /// </summary>
        public override void readExtendedIsoStatus(ref DslrControl.status_t status) {
        }
    }
}
