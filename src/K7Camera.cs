/*
 * Adapts the K-7 to the shared kCamera logic with a four-level JPEG quality scale. The constructor
 * fills the inherited ISO and compensation tables, installs white-balance and drive masks, and
 * clears greenModeFunctionsVal. It also writes an initial JPEG quality into the status held by
 * pk_tether.dslr, so that object must exist before this camera is built. parseStatusData decodes
 * the status buffer, and K5Camera reads identical offsets up to focused at 356.
 * readExtendedIsoStatus asks the camera for one numbered setting.
 */
namespace PK_Tether
{
    public class K7Camera : kCamera
    {
        /// <summary>
        /// Five labels with index 4 empty, matching the four-level quality scale that
        /// correctJpegQuality below steps through.
        /// </summary>
        private string[] k7jpegResolutionTab = new string[] { "14M", "10M", "6M", "2M", "" };
        private string[] k7jpegQualityTab = new string[] { "* * * *", "* * *", "* *", "*", "" };
        /// <summary>
        /// All 18 white-balance flags and all 14 drive-mode flags are 1. No flash-mode mask is
        /// installed in this class, so the inherited one stays.
        /// </summary>
        private int[] k7whiteBalanceTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        private int[] k7driveModeTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        public K7Camera()
        {
            cameraId = PSLR_ID1_K7;
            cameraName = "K-7";
            // Normal ISO stops at 3200, while the extended tables run to 6400.
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 3200);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 3200);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 3200);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 6400);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 6400);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 6400);

            // Compensation bounds are -50 and 50 for both step tables.
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -50, 50);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -50, 50);

            whiteBalanceTabMask = k7whiteBalanceTabMask;
            driveModeTabMask = k7driveModeTabMask;

            // Set to 0 here, as in the K-10D, K-20D and K-5 classes; the K-200D and K100D classes
            // leave the inherited value.
            greenModeFunctionsVal = 0;

            // Writes into the shared status rather than a field of this object. Index 3 selects
            // the "*" label in k7jpegQualityTab, and parseStatusData below never assigns
            // jpegQuality.
            pk_tether.dslr.status.jpegQuality = 3;
        }

        public override string jpegResolution(int index)
        {
            return k7jpegResolutionTab[index];
        }

        public override string jpegQuality(int index)
        {
            return k7jpegQualityTab[index];
        }

        /// <summary>
        /// Routes quality stepping to the base class's four-star helper, as the K-20D and K-5 do.
        /// The three-star models keep the inherited correctJpegQuality.
        /// </summary>
        public override int correctJpegQuality(int index, int direction)
        {
            return correctJpegQuality4Stars(index, direction);
        }

        /// <summary>
        /// Offset 136, where the K-5 reads JPEG quality, is not read in this layout.
        /// </summary>
        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
            // Keeps only the high nibble of byte 15, so 0x5A gives 0x50.
            status.operationState = statusBuf[15] & 0xf0;
            // Bytes 30 and 31 are combined high byte first, eight bytes later than the K-200D's
            // pair.
            status.bufmask = statusBuf[30] << 8 | statusBuf[31];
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
            // The lens IDs lie 28 bytes further into the buffer than on the K-200D. Only the low
            // four bits of the first ID are kept.
            status.lensID1 = getInt32(statusBuf, 392) & 0xf;
            status.lensID2 = getInt32(statusBuf, 404);
            status.focalLength.nom = getInt32(statusBuf, 408);
            status.focalLength.denom = getInt32(statusBuf, 412);
        }

        /// <summary>
        /// Setting 335 here, while the K-20D reads 239 and the K-5 reads 203.
        /// </summary>
        public override void readExtendedIsoStatus(ref DslrControl.status_t status)
        {
            // The K-x reads the same setting number.
            status.extendedIso = pk_tether.dslr.readOneSetting(335);
        }

    }
}
