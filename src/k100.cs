/*
 * Sets up the K100D and two models derived from it, the K110D and K100D Super, which change only
 * the identifier and name. The constructor fills the inherited ISO and compensation tables and
 * installs the masks. parseStatusData reads far fewer fields than the other models and fills the
 * rest with fixed constants. As a result, a status decoded here always shows zero compensation,
 * zero bracketing and fixed lens IDs, whatever the buffer holds.
 */
namespace PK_Tether
{
    public class K100Camera : kCamera
    {
        private string[] k100jpegResolutionTab = new string[] { "10M", "6M", "2M", "" };
        private string[] k100jpegQualityTab = new string[] { "* * *", "* *", "*", "" };
        /// <summary>
        /// Only positions 0 through 9 and 17 are 1, out of the 18 white-balance flags.
        /// </summary>
        private int[] k100whiteBalanceTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1 };
        private int[] k100driveModeTabMask = new int[] { 1, 1, 1, 1, 1, 1, 0, 0, 1, 0, 0, 0, 0, 1 };
        /// <summary>
        /// Flash positions 2, 3, 4, 7 and 8 are 0.
        /// </summary>
        private int[] k100flashModeTabMask = new int[] { 1, 1, 0, 0, 0, 1, 1, 0, 0, 1 };

        public K100Camera()
        {
            cameraId = PSLR_ID1_K100D;
            cameraName = "K100D";
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);

            // Bounds are -20 and 20, as on the K-200D.
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -20, 20);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -20, 20);

            whiteBalanceTabMask = k100whiteBalanceTabMask;
            driveModeTabMask = k100driveModeTabMask;
            // Only the first slot of the flash mask array changes, and greenModeFunctionsVal is
            // not touched in this class.
            flashModeTabMask[0] = k100flashModeTabMask;
        }

        public override string jpegResolution(int index)
        {
            return k100jpegResolutionTab[index];
        }

        public override string jpegQuality(int index)
        {
            return k100jpegQualityTab[index];
        }

        /// <summary>
        /// Read offsets are not in field order: exposure mode at 24 comes before AE mode at 36,
        /// flash at 40 and focus at 44. Fields this layout lacks are written as constants, so none
        /// of them keeps a value from an earlier decode.
        /// </summary>
        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
            status.operationState = 0;
            // A single byte here, rather than the two-byte value the other models combine.
            status.bufmask = statusBuf[19];
            status.userMode = 0;
            status.flashMode = getInt32(statusBuf, 40);
            status.flashCompensation = 0;
            // Compensation is fixed at 0 over 10, so its denominator is never zero.
            status.exposureCompensation.nom = 0;
            status.exposureCompensation.denom = 10;
            status.bracketingMode = 0;
            status.bracketingValue = 0;
            status.driveMode = 0;
            status.isoManual = getInt32(statusBuf, 56);
            status.isoAutoMin = getInt32(statusBuf, 60);
            status.isoAutoMax = getInt32(statusBuf, 64);
            status.whiteBalance = getInt32(statusBuf, 100);
            status.whiteBalanceAdjBA = 0;
            status.whiteBalanceAdjGM = 0;
            status.imageFormat = 0;
            status.jpegResolution = 0;
            status.jpegQuality = 0;
            status.rawFormat = 0;
            status.jpegImageMode = 0;
            status.jpegSaturation = 0;
            status.jpegSharpness = 0;
            status.jpegContrast = 0;
            status.colorProfile = 0;
            // evSteps is fixed at 1, while isoSteps stays 0.
            status.evSteps = 1;
            status.isoSteps = 0;
            status.exposureMode = corectExposureValue(getInt32(statusBuf, 24));
            status.AEMode = getInt32(statusBuf, 36);
            status.focusMode = getInt32(statusBuf, 44);
            status.afPoint = 0;
            status.shakeReduction = 0;
            status.whiteBalanceTemp = 0;
            status.jpegHue = 0;
            status.shutterSpeed.nom = getInt32(statusBuf, 128);
            status.shutterSpeed.denom = getInt32(statusBuf, 132);
            status.aperture.nom = getInt32(statusBuf, 136);
            status.aperture.denom = getInt32(statusBuf, 140);
            status.iso = getInt32(statusBuf, 168);
            status.exposureLock = 0;
            status.lensMinAperture.nom = getInt32(statusBuf, 184);
            status.lensMinAperture.denom = getInt32(statusBuf, 188);
            status.lensMaxAperture.nom = getInt32(statusBuf, 192);
            status.lensMaxAperture.denom = getInt32(statusBuf, 196);
            status.exposureMeterForManualMode = getInt32(statusBuf, 208);
            status.focused = 0;
            // Both lens IDs are fixed constants, not read from the buffer.
            status.lensID1 = 0xea;
            status.lensID2 = 0xeb;
            status.focalLength.nom = getInt32(statusBuf, 244);
            // The numerator comes from offset 244, the last read, and the denominator is fixed at
            // 10, so a raw 500 becomes 500/10.
            status.focalLength.denom = 10;
        }
    }

    /// <summary>
    /// Reuses every K100D table, mask and offset; only the identifier and name differ once the base
    /// constructor has run.
    /// </summary>
    public class K110Camera : K100Camera
    {
        public K110Camera()
            : base()
        {
            cameraId = PSLR_ID1_K110D;
            cameraName = "K110D";
        }
    }

    /// <summary>
    /// As with the K110D, only the identifier and name are replaced after base().
    /// </summary>
    public class K100SuperCamera : K100Camera
    {
        public K100SuperCamera()
            : base()
        {
            cameraId = PSLR_ID1_K100D_S;
            cameraName = "K100D Super";
        }
    }
}
