/*
 * Sets up the K-10D and the GX10, which derives from it. The K-10D constructor fills the inherited
 * ISO and compensation tables, installs white-balance, drive and first-slot flash masks, and
 * clears greenModeFunctionsVal. The lookup methods map JPEG indexes to labels, and parseStatusData
 * decodes the status buffer into status_t. Gx10Camera calls base() first and then overwrites only
 * the identifier and name, so it inherits every table, mask and offset of the K-10D.
 */
namespace PK_Tether
{
    public class K10Camera : kCamera
    {
        /// <summary>
        /// Index 3 yields an empty string, and indexes outside 0 to 3 throw.
        /// </summary>
        private string[] k10jpegResolutionTab = new string[] { "10M", "6M", "2M", "" };
        private string[] k10jpegQualityTab = new string[] { "* * *", "* *", "*", "" };
        /// <summary>
        /// Of the 18 positions, 10, 11, 15 and 16 are 0.
        /// </summary>
        private int[] k10whiteBalanceTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 1, 1, 1, 0, 0, 1 };
        /// <summary>
        /// Drive positions 6, 7 and 9 through 12 are 0, out of 14.
        /// </summary>
        private int[] k10driveModeTabMask = new int[] { 1, 1, 1, 1, 1, 1, 0, 0, 1, 0, 0, 0, 0, 1 };
        /// <summary>
        /// Only position 8 of the ten flash flags is 0.
        /// </summary>
        private int[] k10flashModeTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 0, 1 };

        public K10Camera()
        {
            cameraId = PSLR_ID1_K10D;
            cameraName = "K-10D";
            // Normal and extended tables share the 100 to 1600 bounds, as on the K-200D.
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 1600);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 1600);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 100, 1600);

            // Compensation bounds are -30 and 30 for both step tables.
            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -30, 30);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -30, 30);

            whiteBalanceTabMask = k10whiteBalanceTabMask;
            driveModeTabMask = k10driveModeTabMask;
            // Replaces only the first slot of the inherited flash mask array.
            flashModeTabMask[0] = k10flashModeTabMask;

            greenModeFunctionsVal = 0;
        }

        public override string jpegResolution(int index)
        {
            return k10jpegResolutionTab[index];
        }

        public override string jpegQuality(int index)
        {
            return k10jpegQualityTab[index];
        }

        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
            // This layout carries no operation state, so it is set to 0.
            status.operationState = 0;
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
            // Offsets match the K-20D through whiteBalanceTemp at 240. jpegHue is not read. From
            // here on, every field sits 20 bytes lower than on the K-20D; for example, ISO is at
            // 284 rather than 304.
            status.whiteBalanceTemp = getInt32(statusBuf, 240);
            status.shutterSpeed.nom = getInt32(statusBuf, 244);
            status.shutterSpeed.denom = getInt32(statusBuf, 248);
            status.aperture.nom = getInt32(statusBuf, 252);
            status.aperture.denom = getInt32(statusBuf, 256);
            status.iso = getInt32(statusBuf, 284);
            status.exposureLock = getInt32(statusBuf, 292);
            status.lensMinAperture.nom = getInt32(statusBuf, 300);
            status.lensMinAperture.denom = getInt32(statusBuf, 304);
            status.lensMaxAperture.nom = getInt32(statusBuf, 308);
            status.lensMaxAperture.denom = getInt32(statusBuf, 312);
            status.exposureMeterForManualMode = getInt32(statusBuf, 324);
            status.focused = getInt32(statusBuf, 336);
            // Only the low four bits are kept, so 0x1F becomes 0xF.
            status.lensID1 = getInt32(statusBuf, 348) & 0xf;
            status.lensID2 = getInt32(statusBuf, 360);
            status.focalLength.nom = getInt32(statusBuf, 364);
            status.focalLength.denom = getInt32(statusBuf, 368);
        }
    }

    /// <summary>
    /// The base constructor runs first, so these two assignments overwrite its identifier and name
    /// and leave the rest of the K-10D setup in place.
    /// </summary>
    public class Gx10Camera : K10Camera
    {
        public Gx10Camera()
            : base()
        {
            cameraId = PSLR_ID1_GX10;
            cameraName = "GX10";
        }
    }
}
