/*
 * Describes the K-200D model to the shared kCamera logic. The constructor passes the full
 * inherited ISO and exposure-compensation tables, with this model's bounds, to getPartTab and
 * stores the results. It then installs the model's white-balance, drive and first-slot flash
 * masks. The two lookup methods turn JPEG index numbers into labels, and parseStatusData copies
 * fields out of a raw status buffer at fixed offsets into a status_t. The inherited tables and
 * masks hold this model's values only once the constructor has run.
 */
namespace PK_Tether
{
    public class K200Camera : kCamera
    {
        /// <summary>
        /// Labels indexed by the resolution number. Index 3 yields an empty string, and any index
        /// below 0 or above 3 throws IndexOutOfRangeException.
        /// </summary>
        private string[] k200jpegResolutionTab = new string[] { "10M", "6M", "2M", "" };
        private string[] k200jpegQualityTab = new string[] { "* * *", "* *", "*", "" };
        /// <summary>
        /// One flag per position, 18 in all. Positions 10 through 14 are 0 and the rest are 1. The
        /// constructor installs this array by reference, so a change to it shows through the
        /// inherited mask.
        /// </summary>
        private int[] k200whiteBalanceTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 1, 1, 1 };
        /// <summary>
        /// Drive flags 7 and 9 through 12 are 0, out of 14 positions.
        /// </summary>
        private int[] k200driveModeTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 0, 1, 0, 0, 0, 0, 1 };
        /// <summary>
        /// Ten flash flags, of which positions 2, 3, 4 and 7 are 0.
        /// </summary>
        private int[] k200flashModeTabMask = new int[] { 1, 1, 0, 0, 0, 1, 1, 0, 1, 1 };

        public K200Camera()
        {
            cameraId = PSLR_ID1_K200D;
            cameraName = "K-200D";
            // Normal and extended ISO tables get the same 100 to 1600 bounds, so this model has no
            // separate extended range.
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);

            // Both compensation step tables use the bounds -20 and 20.
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -20, 20);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -20, 20);

            whiteBalanceTabMask = k200whiteBalanceTabMask;
            driveModeTabMask = k200driveModeTabMask;
            // Only the first slot of the inherited flashModeTabMask array is replaced; any other
            // slots keep what the base class holds.
            flashModeTabMask[0] = k200flashModeTabMask;
        }

        /// <summary>
        /// Returns the label straight from the table; for example, index 1 gives "6M".
        /// </summary>
        public override string jpegResolution(int index)
        {
            return k200jpegResolutionTab[index];
        }

        public override string jpegQuality(int index)
        {
            return k200jpegQualityTab[index];
        }

        /// <summary>
        /// The ref parameter makes each assignment land in the caller's status_t. No operation
        /// state is read, so it is set to 0 for this model. This layout matches the K-20D's through
        /// jpegHue at 244; after that, every field sits 4 bytes lower than there.
        /// </summary>
        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
            status.operationState = 0;
            // Two bytes are combined high byte first: bytes 0x01 and 0x02 give 0x0102, which is
            // 258. The buffer must reach at least byte 23 for this direct indexing.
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
            // The raw value at 172 passes through corectExposureValue before it is stored, unlike
            // the plainly copied fields around it.
            status.exposureMode = corectExposureValue(getInt32(statusBuf, 172));
            status.AEMode = getInt32(statusBuf, 180);
            status.focusMode = getInt32(statusBuf, 184);
            status.afPoint = getInt32(statusBuf, 188);
            status.shakeReduction = getInt32(statusBuf, 216);
            status.whiteBalanceTemp = getInt32(statusBuf, 240);
            status.jpegHue = getInt32(statusBuf, 244);
            status.shutterSpeed.nom = getInt32(statusBuf, 260);
            status.shutterSpeed.denom = getInt32(statusBuf, 264);
            status.aperture.nom = getInt32(statusBuf, 268);
            status.aperture.denom = getInt32(statusBuf, 272);
            status.iso = getInt32(statusBuf, 300);
            status.exposureLock = getInt32(statusBuf, 308);
            status.lensMinAperture.nom = getInt32(statusBuf, 316);
            status.lensMinAperture.denom = getInt32(statusBuf, 320);
            status.lensMaxAperture.nom = getInt32(statusBuf, 324);
            status.lensMaxAperture.denom = getInt32(statusBuf, 328);
            status.exposureMeterForManualMode = getInt32(statusBuf, 340);
            status.focused = getInt32(statusBuf, 352);
            // Only the low four bits are kept, so a raw 0x23 becomes 3.
            status.lensID1 = getInt32(statusBuf, 364) & 0xf;
            status.lensID2 = getInt32(statusBuf, 376);
            status.focalLength.nom = getInt32(statusBuf, 380);
            // This is the last read, starting at offset 384, so the buffer has to extend past it.
            status.focalLength.denom = getInt32(statusBuf, 384);
        }
    }
}
