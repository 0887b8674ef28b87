/*
 * Sets up the K-5 and two derived models, the K-5 II and K-5 IIs, which reuse all of its tables,
 * masks and decoding and change only the identifier and name. The constructor gives the widest ISO
 * ranges among these classes, 100 to 12800 normal and 80 to 51200 extended, plus compensation
 * bounds of -50 and 50. parseStatusData decodes a status buffer whose layout matches the K-7's up
 * to focused, and readExtendedIsoStatus reads one setting from the camera. The derived
 * constructors call base() first, so their assignments win over the K-5 values.
 */
namespace PK_Tether
{
    public class K5Camera : kCamera
    {
        /// <summary>
        /// Index 0 gives "16M", and index 4 gives an empty string.
        /// </summary>
        private string[] k5jpegResolutionTab = new string[] { "16M", "10M", "6M", "2M", "" };
        private string[] k5jpegQualityTab = new string[] { "* * * *", "* * *", "* *", "*", "" };
        /// <summary>
        /// All flags are 1 in both masks, and no flash mask is installed in this class.
        /// </summary>
        private int[] k5whiteBalanceTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        private int[] k5driveModeTabMask = new int[] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

        public K5Camera()
        {
            cameraId = PSLR_ID1_K5;
            cameraName = "K-5";
            isoNormalTab_1_3ev = getPartTab(allIsoTab_1_3ev, 100, 12800);
            isoNormalTab_1_2ev = getPartTab(allIsoTab_1_2ev, 100, 12800);
            isoNormalTab_1ev = getPartTab(allIsoTab_1ev, 100, 12800);
            // The extended tables start lower, at 80, and end at 51200, four times the normal top
            // of 12800.
            isoExtendedTab_1_3ev = getPartTab(allIsoTab_1_3ev, 80, 51200);
            isoExtendedTab_1_2ev = getPartTab(allIsoTab_1_2ev, 80, 51200);
            isoExtendedTab_1ev = getPartTab(allIsoTab_1ev, 80, 51200);

            exposureCompTab_1_3ev = getPartTab(allExposureCompTab_1_3ev, -50, 50);
            exposureCompTab_1_2ev = getPartTab(allExposureCompTab_1_2ev, -50, 50);

            whiteBalanceTabMask = k5whiteBalanceTabMask;
            driveModeTabMask = k5driveModeTabMask;

            // Cleared here as on the K-7, K-10D and K-20D.
            greenModeFunctionsVal = 0;
        }

        public override string jpegResolution(int index)
        {
            return k5jpegResolutionTab[index];
        }

        public override string jpegQuality(int index)
        {
            return k5jpegQualityTab[index];
        }

        /// <summary>
        /// With four quality labels, stepping goes through the four-star helper.
        /// </summary>
        public override int correctJpegQuality(int index, int direction)
        {
            return correctJpegQuality4Stars(index, direction);
        }

        public override void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
            // The mask keeps only the high nibble of byte 15.
            status.operationState = statusBuf[15] & 0xf0;
            // Bytes 30 and 31 are combined high byte first, so 0x00 and 0xFF give 255.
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
            // Offset 136 holds JPEG quality here; the K-7 class uses the same surrounding offsets
            // but does not read this one.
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
            // The lens block starts 8 bytes later than on the K-7, at 400 instead of 392. Only the
            // low four bits of the first ID are kept.
            status.lensID1 = getInt32(statusBuf, 400) & 0xf;
            status.lensID2 = getInt32(statusBuf, 412);
            status.focalLength.nom = getInt32(statusBuf, 416);
            // The last read starts at offset 420, so the buffer has to reach past it.
            status.focalLength.denom = getInt32(statusBuf, 420);
        }

        public override void readExtendedIsoStatus(ref DslrControl.status_t status)
        {
            // Setting 203 on this model, differing from the K-20D's 239 and the K-7's 335.
            status.extendedIso = pk_tether.dslr.readOneSetting(203);
        }

    }

    /// <summary>
    /// The identifier and name are replaced after base(), so the K-5 setup otherwise stands.
    /// </summary>
    public class K5IICamera : K5Camera
    {
        public K5IICamera()
            : base()
        {
            cameraId = PSLR_ID1_K5II;
            cameraName = "K-5 II";
        }
    }

    /// <summary>
    /// Like the K-5 II, this changes only the identifier and name after the K-5 constructor runs.
    /// </summary>
    public class K5IIsCamera : K5Camera
    {
        public K5IIsCamera()
            : base()
        {
            cameraId = PSLR_ID1_K5IIS;
            cameraName = "K-5 IIs";
        }
    }
}
