/*
 * Sets up the K-20D and its GX20 variant with a four-level JPEG quality scale. The constructor
 * fills the inherited ISO tables, with a 3200 normal and 6400 extended top, and gives the two
 * compensation tables different bounds. It also installs white-balance and drive masks and clears
 * greenModeFunctionsVal. parseStatusData decodes the status buffer at fixed offsets, and
 * readExtendedIsoStatus fetches one numbered setting through pk_tether.dslr. Gx20Camera runs this
 * constructor and then replaces only the identifier and name, so every offset and table is shared.
 */
namespace PK_Tether
{
    public class K20Camera : kCamera
    {
        /// <summary>
        /// Five labels with index 4 empty; for example, index 0 gives "14M".
        /// </summary>
        private string[] k20jpegResolutionTab = new string[] { "14M", "10M", "6M", "2M", "" };
        private string[] k20jpegQualityTab = new string[] { "* * * *", "* * *", "* *", "*", "" };
        /// <summary>
        /// The same white-balance flags as the K-10D: positions 10, 11, 15 and 16 are 0.
        /// </summary>
        private int[] k20whiteBalanceTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 1, 1, 1, 0, 0, 1 };
        /// <summary>
        /// Drive positions 7, 11 and 12 are 0, out of 14.
        /// </summary>
        private int[] k20driveModeTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 0, 1, 1, 1, 0, 0, 1 };

        public K20Camera()
        {
            cameraId = PSLR_ID1_K20D;
            cameraName = "K-20D";
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 3200);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 3200);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 3200);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 6400);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 6400);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 6400);

            // The 1/3-step table is bounded at -20 and 20, but the 1/2-step table at -30 and 30,
            // so the two step modes offer different ranges.
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -20, 20);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -30, 30);

            // No flash mask is set in this class, so the inherited one applies.
            whiteBalanceTabMask = k20whiteBalanceTabMask;
            driveModeTabMask = k20driveModeTabMask;

            greenModeFunctionsVal = 0;
        }

        public override string jpegResolution(int index)
        {
            return k20jpegResolutionTab[index];
        }

        public override string jpegQuality(int index)
        {
            return k20jpegQualityTab[index];
        }

        /// <summary>
        /// Uses the base class's four-star helper because the quality table has four labels.
        /// </summary>
        public override int correctJpegQuality(int index, int direction)
        {
            return correctJpegQuality4Stars(index, direction);
        }

        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
            // Operation state is not read from this layout.
            status.operationState = 0;
            // Bytes 22 and 23 are combined high byte first, as on the K-200D and K-10D.
            status.bufmask = statusBuf[22] << 8 | statusBuf[23];
            status.userMode = getInt32(statusBuf, 28);
            status.flashMode = getInt32(statusBuf, 32);
            status.flashCompensation = getInt32(statusBuf, 36);
            status.exposureCompensation.nom = getInt32(statusBuf, 60);
            status.exposureCompensation.denom = getInt32(statusBuf, 64);
            status.bracketingMode = getInt32(statusBuf, 68);
            status.bracketingValue = getInt32(statusBuf, 72);
            status.driveMode = getInt32(statusBuf, 84);
            status.isoManual = getInt32(statusBuf, 96);
            status.isoAutoMin = getInt32(statusBuf, 100);
            status.isoAutoMax = getInt32(statusBuf, 104);
            status.whiteBalance = getInt32(statusBuf, 108);
            status.whiteBalanceAdjGM = getInt32(statusBuf, 112);
            status.whiteBalanceAdjBA = getInt32(statusBuf, 116);
            status.imageFormat = getInt32(statusBuf, 120);
            status.jpegResolution = getInt32(statusBuf, 124);
            status.jpegQuality = getInt32(statusBuf, 128);
            status.rawFormat = getInt32(statusBuf, 132);
            status.jpegImageMode = getInt32(statusBuf, 136);
            status.jpegSaturation = getInt32(statusBuf, 140);
            status.jpegSharpness = getInt32(statusBuf, 144);
            status.jpegContrast = getInt32(statusBuf, 148);
            status.colorProfile = getInt32(statusBuf, 152);
            status.evSteps = getInt32(statusBuf, 156);
            status.isoSteps = getInt32(statusBuf, 160);
            status.exposureMode = corectExposureValue(getInt32(statusBuf, 172));
            status.AEMode = getInt32(statusBuf, 180);
            status.focusMode = getInt32(statusBuf, 184);
            status.afPoint = getInt32(statusBuf, 188);
            status.shakeReduction = getInt32(statusBuf, 216);
            status.whiteBalanceTemp = getInt32(statusBuf, 240);
            // Same offsets as the K-200D up to jpegHue at 244; from shutter speed on, every field
            // sits 4 bytes further into the buffer.
            status.jpegHue = getInt32(statusBuf, 244);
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
            status.focused = getInt32(statusBuf, 356);
            // Only the low four bits of the first lens ID are kept.
            status.lensID1 = getInt32(statusBuf, 368) & 0xf;
            status.lensID2 = getInt32(statusBuf, 380);
            status.focalLength.nom = getInt32(statusBuf, 384);
            status.focalLength.denom = getInt32(statusBuf, 388);
        }

        /// <summary>
        /// Stores setting 239's value in extendedIso. The K-200D, K-10D and K100D classes do not
        /// override this method.
        /// </summary>
        public override void readExtendedIsoStatus(ref DslrControl.status_t status)
        {
            status.extendedIso = pk_tether.dslr.readOneSetting(239);
        }
    }

    /// <summary>
    /// Only the identifier and name differ from the K-20D, and they are set after base() runs.
    /// </summary>
    public class Gx20Camera : K20Camera
    {
        public Gx20Camera()
            : base()
        {
            cameraId = PSLR_ID1_GX20;
            cameraName = "GX20";
        }
    }
}
