using System;

// This class contains informations about cameras and their capabilities.

namespace PK_Tether {
    /// <summary>
    /// Describes one camera model: its value tables, label lists with per-model availability masks,
    /// and conversions between camera codes and list positions. Subclasses set cameraId and the
    /// model-dependent tables in their constructors.
    /// </summary>
    public class kCamera {
        /// <summary>
        /// Model identifiers compared against cameraId by the isXxx methods. Each must stay unique,
        /// or two is-checks would both be true.
        /// </summary>
        public const int PSLR_ID1_KX = 77310;
        public const int PSLR_ID1_K7 = 77240;
        public const int PSLR_ID1_KR = 77420;
        public const int PSLR_ID1_K5 = 77430;
        public const int PSLR_ID1_K10D = 76830;
        public const int PSLR_ID1_K20D = 77010;
        public const int PSLR_ID1_K200D = 77050;
        public const int PSLR_ID1_K100D = 76700;
        public const int PSLR_ID1_K110D = 76701;
        public const int PSLR_ID1_K100D_S = 76706;
        public const int PSLR_ID1_K2000 = 77170;
        public const int PSLR_ID1_KM = 77171;
        public const int PSLR_ID1_GX10 = 76832;
        public const int PSLR_ID1_645D = 77320;
        public const int PSLR_ID1_GX20 = 77012;
        public const int PSLR_ID1_Q = 77540;
        public const int PSLR_ID1_K01 = 77560;
        public const int PSLR_ID1_K30 = 77650;
        public const int PSLR_ID1_K5II = 77680;
        public const int PSLR_ID1_K5IIS = 77681;
        public const int PSLR_ID1_K50 = 77750;
        public const int PSLR_ID1_K500 = 77770;
        /// <summary>
        /// The only negative identifier. isK3 also decides the byte order used by getInt32.
        /// </summary>
        public const int PSLR_ID1_K3 = -1070661376;

        public int cameraId;
        public String cameraName;
        //
        public Int32[] isoNormalTab_1_3ev; // tabela czulosci ISO (krok 1/3EV) bez EXTENDED ISO
        public Int32[] isoNormalTab_1_2ev; // tabela czulosci ISO (krok 1/2EV) bez EXTENDED ISO
        //
        public Int32[] isoNormalTab_1ev; // tabela czulosci ISO (krok 1EV) bez EXTENDED ISO tab1EV		
        //
        public Int32[] isoExtendedTab_1_3ev; // tabela czulosci ISO (krok 1/3EV) z EXTENDED ISO
        public Int32[] isoExtendedTab_1_2ev; // tabela czulosci ISO (krok 1/2EV) z EXTENDED ISO
        //
        public Int32[] isoExtendedTab_1ev; // tabela czulosci ISO (krok 1EV) z EXTENDED ISO
        //
        public Int32[] exposureCompTab_1_3ev; // korekta ekspozycji 1/3EV * 100
        public Int32[] exposureCompTab_1_2ev; // korekta ekspozycji 1/2EV * 100
        //
        public Int32[] apertureNomTab_1_3ev = {10, 11, 13, 14, 16, 18, 20, 22, 25, 28, 32, 36, // 1/3EV * 10
											40, 45, 50, 56, 63, 71, 80, 90, 100, 110, 130, 140, 160, 180, 200, 220, 
                                            250, 280, 320, 360, 400, 450, 510, 570, 640};
        public Int32[] apertureNomTab_1_2ev = new Int32[]{10, 12, 14, 17, 20, 24, 28, 34, 40, 48, 56, 67, // 1/2EV * 10,
											80, 95, 110, 130, 160, 190,
											220, 270, 320, 380, 450, 540, 640};
        /// <summary>
        /// Shutter numerators, in descending order. These pair with the denominator tables below
        /// for fractions.
        /// </summary>
        public Int32[] shutterNomTab_1_3ev = { 300, 250, 200, 150, 130, 100, 80, 60, 50, 40, 30, 25, // 1/3EV
											 20, 16, 13, 10, 8, 6, 5, 4, 3};
        public Int32[] shutterNomTab_1_2ev = new Int32[]{300, 230, 150, 110, 80, 60, 40, 30, 20, 15, 10, 7, // 1/2EV
											5, 3};
        /// <summary>
        /// Shutter denominators, ascending: 4 is 1/4 s and 8000 is 1/8000 s.
        /// </summary>
        public Int32[] shutterDenomTab_1_3ev = new Int32[]{4, 5, 6, 8, 10, 13, 15, 20, 25, 30, 40, 50, //
											60, 80, 100, 125, 160, 200, 250, 320, 400, 500, 640, 800, 1000, 1250, 1600, 2000, 
                                            2500, 3200, 4000, 5000, 6400, 8000};
        public Int32[] shutterDenomTab_1_2ev = new Int32[]{4, 6, 8, 10, 15, 20, 30, 45, 60, 90, 125, 180, // 1/2EV
											250, 350, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000};
        /// <summary>
        /// Flash compensation codes in ascending order, with 0 in the middle. These are compared as
        /// raw camera values, not as EV.
        /// </summary>
        public Int32[] flashCompTab_1_3ev = { -512, -435, -332, -256, -179, -76, 0, 76, 179, 256 };
        public Int32[] flashCompTab_1_2ev = { -512, -384, -256, -128, 0, 128, 256 };
        //
        public Int32[] allIsoTab_1_3ev = new Int32[]{80, 100, 125, 160, 200, 250, 320, 400, 500, 640, 800, 1000, 1250, 1600, 2000, 2500, 3200, 4000, 5000, 
                                        6400, 8000, 10000, 12800, 16000, 20000, 25600, 32000, 40000, 51200, 64000, 80000, 102400};
        public Int32[] allIsoTab_1_2ev = new Int32[]{80, 100, 140, 200, 280, 400, 560, 800, 1100, 1600, 2200, 3200, 4400, 6400, 8800, 12800, 17600, 25600, 35200, 
                                        51200, 70400, 102400};
        public Int32[] allIsoTab_1ev = new Int32[] { 80, 100, 200, 400, 800, 1600, 3200, 6400, 12800, 25600, 51200 };
        /// <summary>
        /// Exposure compensation in tenths of an EV, symmetric around 0: -50 is -5.0 EV and 3 is
        /// +0.3 EV.
        /// </summary>
        public Int32[] allExposureCompTab_1_3ev = new Int32[]{-50, -47, -43, -40, -37, -33, -30, -27, -23, -20, -17, -13, -10, -7, -3, 0, 3, 7, 10, 13, 17, 20, 
                                        23, 27, 30, 33, 37, 40, 43, 47, 50};
        public Int32[] allExposureCompTab_1_2ev = new Int32[]{-50, -40, -30, -25, -20, -15, -10, -5, 0, 5, 10, 15, 20, 25, 30, 40, 50};
        //
        protected int greenModeFunctionsVal = 1; // RAW+, WB, Quality			
        protected int bracketingMaxCount = 3; // 3 zdjecia w bracketingu
        //
        // wartosc = jpegQualityListToCamera[index]
        private int[] jpegQualityListToCamera4stars = new int[]{3, 0, 1, 2};
        // index = jpegQualityCameraToList[wartosc]
        private int[] jpegQualityCameraToList4stars = new int[]{1, 2, 3, 0};

        /// <summary>
        /// The index here is the raw drive-mode code from the camera. The trailing "" entry is
        /// needed so the 14-entry masks line up with this table.
        /// </summary>
        private String[] driveModeTab = new String[]{"Single", // 0
										"Cont. Hi", // 1
										"Timer 12s", // 2
										"Timer 2s", // 3
										"Remote", // 4
										"Remote 3s", // 5
										"Cont. Lo", // 6
										"Cont. remote", // 7
										"Bracketing", // 8
										"Bkt. timer",  // 9
										"Bkt. remote",  // 10
										"M.UP",  // 11
										"M.UP remote",  // 12
										""}; // koniec
			//
		protected Int32[] driveModeTabMask = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 }; // wszystkie
			//
        protected int[] driveModeGreemTabMask = { 1, 0, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 1 }; // Single/Timer 12s/Timer 2s/Remote/Remote 3s
			//
        private String[] focusModeTab = new String[]
										{"MF", // 0
										"AF.S", // 1
										"AF.C", // 2
										"AF.A", // 3
										""}; // koniec
			//
        private String[] aeModeTab = new String[]{"Multi", // 0
                                    "C.Weight",  // 1
                                    "Spot",  // 2
                                    ""}; // koniec
			//
        private String[] whiteBalanceTab = new String[]{"AWB", // 0
										"Daylight", // 1
										"Shade", // 2
										"Cloudy", // 3
										"Fluo-D", // 4
										"Fluo-N", // 5
										"Fluo-W", // 6
										"Tungsten", // 7
										"Flash", // 8
										"Manual 1",  // 9
										"Manual 2",  // 10
										"Manual 3",  // 11
										"Temp 1",  // 12
										"Temp 2",  // 13
										"Temp 3",  // 14
										"Fluo-L",  // 15
										"CTE",  // 16
										""}; // koniec
			// wszystkie			
		protected Int32[] whiteBalanceTabMask = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 }; // wszystkie
			//
        private String[] flashModeTab = new String[]{"Manual", // 0
										"Manual+Redeye", // 1
										"Slow", // 2
										"Slow+Redeye", // 3
										"Slow+Rear", // 4
										"Auto", // 5
										"Auto+Redeye", // 6
										"Rear", // 7
										"Wireless", // 8
										""}; // koniec	
			//										
		protected Int32[][] flashModeTabMask = {new Int32[]{1, 1, 1, 1, 1, 1, 1, 1, 1, 1}, // wszystkie
											   new Int32[]{0, 0, 0, 0, 0, 1, 1, 0, 0, 1}, // greenMode
											   new Int32[]{1, 1, 1, 1, 1, 0, 0, 0, 1, 1}, // Kx, Cont Hi
											   new Int32[]{1, 1, 0, 0, 0, 0, 0, 1, 1, 1}, // Kx, timer,remote 
											   new Int32[]{1, 1, 0, 0, 0, 0, 0, 0, 1, 1}, // Kx, Timer 12s, Bkt. Timer
											   new Int32[]{1, 1, 0, 0, 0, 1, 1, 0, 1, 1} // Kx, all except timer/remote/green 
											   };
		
			//
        private String[] afPointTab = new String[]{"Auto 5", // 0
								"Selected", // 1
								"Center", // 2
								"Auto 11",  // 3
								""}; // koniec
			//
        private String[] imageFromatTab = new String[]{"JPEG", // 0
									"RAW",  // 1
									"RAW+",  // 2
									""}; // koniec
			//
        private String[] rawFromatTab = new String[]{"PEF", // 0
									"DNG",  // 1
									""}; // koniec
						

        // zwraca etykiete trybu pracy wg indeksu z tabliy driveModeTab[] 
        public String driveMode(int index)
        {
            // No range check. A code outside 0..13 throws IndexOutOfRangeException.
            return driveModeTab[index];
        }
        //
        // konwe3ruje wartosc driveMode z aparatu na index tab
        public int driveModeValueToIndex(int value, int exposureMode)
        {
            // Counting starts at -1, so the first enabled entry maps to list position 0.
            int cnt = -1;
            Int32[] mask = driveModeTabMask;

            // Green mode uses the reduced green-mode mask instead of the model mask.
            if (exposureMode == (int)DslrControl.exposureMode.Green)
            {
                mask = driveModeGreemTabMask;
            }

            // Counts the enabled slots up to and including the value. With the Kx mask (slot 7
            // off), value 8 gives 7. If the value's own slot is disabled, the result is the
            // position of the previous enabled entry. A value above 13 throws.
            for (int i = 0; i <= value; i++)
            {
                if (mask[i] == 1)
                {
                    cnt++;
                }
            }
            return (cnt);
        }
        //
        // konwe3ruje index tab na wartosc driveMode dla aparatu
        public int driveModeIndexToValue(int index, int exposureMode)
        {
            int value = -1;
            int cnt = -1;
            Int32[] mask = driveModeTabMask;
            if (exposureMode == (int)DslrControl.exposureMode.Green)
            {
                mask = driveModeGreemTabMask;
            }

            // Walks to the index-th enabled slot. With the Kx mask, index 7 gives value 8. An
            // index past the last enabled slot stops at the last slot (13, the terminator).
            while (cnt < index && value < mask.Length - 1)
            {
                value++;
                if (mask[value] == 1)
                {
                    cnt++;
                }
            }
            return (value);
        }
        //
        // caly jest w trybie green?
        public int greenModeFunctions()
        {
            return (greenModeFunctionsVal);
        }
        //
        //
        // zwraca etykiete trybu focusMode wg indeksu z tabliy focusModeTab[] 
        public String focusMode(int index)
        {
            return focusModeTab[index];
        }
        //
        // zwraca etykiete aeMode wg indeksu z tabliy aeModeTab[] 
        public String aeMode(int index)
        {
            return aeModeTab[index];
        }
        //
        // zwraca etykiete whiteBalance wg indeksu z tabliy whiteBalanceTab[] 
        public String whiteBalance(int index)
        {
            return whiteBalanceTab[index];
        }
        //
        // konwe3ruje wartosc whiteBalance z aparatu na index tab
        public int whiteBalanceValueToIndex(int value)
        {
            int cnt = -1;

            // Same counting rule as driveModeValueToIndex. The value must be below the mask length
            // of 18.
            for (int i = 0; i <= value; i++)
            {
                if (whiteBalanceTabMask[i] == 1)
                {
                    cnt++;
                }
            }
            return (cnt);
        }
        //
        // konwe3ruje index tab na wartosc whiteBalance dla aparatu
        public int whiteBalanceIndexToValue(int index)
        {
            int value = -1;
            int cnt = -1;

            // Inverse of whiteBalanceValueToIndex. This pair must stay consistent for a value to
            // round-trip.
            while (cnt < index && value < whiteBalanceTabMask.Length - 1)
            {
                value++;
                if (whiteBalanceTabMask[value] == 1)
                {
                    cnt++;
                }
            }
            return (value);
        }
        //
        //
        // zwraca etykiete flashMode wg indeksu z tabliy flashModeTab[] 
        public String flashMode(int index)
        {
            return flashModeTab[index];
        }
        //
        private int[] flashModeTabMaskForExposureMode(int exposureMode)
        {
            // Picks the flash-mode mask by exposure mode. Codes not listed here fall back to the
            // all-enabled row.
            int[] fmtm;

            switch (exposureMode)
            {
                // Green mode leaves only Auto and Auto+Redeye (5 and 6) selectable.
                case (int)DslrControl.exposureMode.Green:
                    fmtm = flashModeTabMask[1]; // greenMode
                    break;
                case 2:
                case (int)DslrControl.exposureMode.AV:
                case (int)DslrControl.exposureMode.Sens:
                    fmtm = flashModeTabMask[2]; // Kx, Cont Hi
                    break;
                case (int)DslrControl.exposureMode.TV:
                case (int)DslrControl.exposureMode.Manual:
                case (int)DslrControl.exposureMode.Bulb:
                case (int)DslrControl.exposureMode.TAv:
                    fmtm = flashModeTabMask[3]; // Kx, timer,remote
                    break;
                case (int)DslrControl.exposureMode.X_Sync:
                    fmtm = flashModeTabMask[4]; // Kx, Timer 12s, Bkt. Timer
                    break;
                case (int)DslrControl.exposureMode.Program:
                case 1:
                    fmtm = flashModeTabMask[5]; // Kx, all except timer/remote/green
                    break;
                default:
                    fmtm = flashModeTabMask[0]; // wszystkie
                    break;
            }

            return fmtm;
        }
        //
        // konwe3ruje wartosc flashMode z aparatu na index tab
        public int flashModeValueToIndex(int value, int exposureMode)
        {
            // An entry counts only if it is enabled both in the mode mask and in the all-modes row
            // 0.
            Int32[] fmtm = flashModeTabMaskForExposureMode(exposureMode);
            Int32[] fmtmAll = flashModeTabMask[0];
            int cnt = -1;

            // Same counting rule as the drive-mode conversion. A value above 9 throws.
            for (int i = 0; i <= value; i++)
            {
                if (fmtm[i] == 1 && fmtmAll[i] == 1)
                {
                    cnt++;
                }
            }
            // e.g. Continuous Hi then set Auto and start taking photo
            if (cnt == -1)
            {
                // No enabled entry at or before the value: the first entry of the list.
                cnt = 0;
            }
            return (cnt);
        }
        //
        // konwe3ruje index tab na wartosc flashMode dla aparatu
        public int flashModeIndexToValue(int index, int exposureMode)
        {
            Int32[] fmtm = flashModeTabMaskForExposureMode(exposureMode);
            Int32[] fmtmAll = flashModeTabMask[0];
            int value = -1;
            int cnt = -1;

            // Walks to the index-th entry enabled in both masks, stopping at the flash mask's last
            // slot.
            while (cnt < index && value < fmtm.Length - 1)
            {
                value++;
                if (fmtm[value] == 1 && fmtmAll[value] == 1)
                {
                    cnt++;
                }
            }
            return (value);
        }				
        //
        // zwraca etykiete afPoint wg indeksu z tabliy afPointTab[] 
        public String afPoint(int index)
        {
            return afPointTab[index];
        }
        //
        // zwraca etykiete imageFromat wg indeksu z tabliy imageFromatTab[]  
        public String imageFromat(int index)
        {
            return imageFromatTab[index];
        }
        //
        // zwraca etykiete rawFromat wg indeksu z tabliy rawFromatTab[] 
        public String rawFromat(int index)
        {
            return rawFromatTab[index];
        }
        //
        //
        // zwraca etykiete jpegResolution wg indeksu z tabliy jpegResolutionTab[] 
        public virtual String jpegResolution(int index)
        {
            return ("");
        }
        //
        // zwraca etykiete jpegQuality wg indeksu z tabliy jpegQualityTab[] 
        public virtual String jpegQuality(int index)
        {
            return ("");
        }
        //
        // konwertuje list to camera, listMinus jest zwiekszane o jeden przy wywolywaniu funkcji 
        // konwertuje camera to list, driveModeValue zostaje powiekszony o jeden przed wywolaniem funkcji 
        // virtual - implementovana v triedach odvodenych
        public virtual int correctJpegQuality(int index, int direction)
        {
            return (index);
        }

        // korekta wartosci jakosci JPG z aparatu na indeks w liscie 
        // korekta indeksu z listy na wartosc w aparacie 
        // klasa dla kameryTylkoJPEG - 2 bits for Jpeg Quality
        protected int correctJpegQuality4Stars(int index, int direction)
        {
            int retVal;

            if (direction == 0)
            {
                retVal = jpegQualityCameraToList4stars[index];
            }
            else if (direction == 1)
            {
                retVal = jpegQualityListToCamera4stars[index];
            }
            else
            {
                retVal = index;
            }
            return (retVal);
        }
        //
        // virtual - implementovana v triedach odvodenych
        public virtual void parseStatusData(ref DslrControl.status_t status, byte[] statusBuf)
        {
        }
        //
        // virtual - implementovana v triedach odvodenych
        public virtual void parseSettingsData(ref DslrControl.status_t status, byte[] settingsBuf)
        {
        }
        //
        // virtual - implementovana v triedach odvodenych
        public virtual void readExtendedIsoStatus(ref DslrControl.status_t status)
        {
            // Base models report extended ISO as off.
            status.extendedIso = 0;
        }
        //
        // Konwersja bajtow z tablic buf[] z 4 bajtami Big Endian lub Little Endian
        public int getInt32(byte[] buf, int offset)
        {
            int retVal;

            // K-3 buffers are little-endian; all other models are big-endian. Bytes 00 00 01 2C
            // give 300 big-endian. A first-read byte of 0x80 or more gives a negative int. The
            // offset must leave 4 bytes in the buffer.
            if (isK3())
            {
                retVal = buf[offset + 3] << 24 | buf[offset + 2] << 16 | buf[offset + 1] << 8 | buf[offset];
            }
            else
            {
                retVal = buf[offset + 0] << 24 | buf[offset + 1] << 16 | buf[offset + 2] << 8 | buf[offset + 3];
            }
            
            return (retVal);
        }
        //
        // Czy Kx ?
        public Boolean isKx()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_KX)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy K7 ?
        public Boolean isK7()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K7)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy Kr ?
        public Boolean isKr()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_KR)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy K5 ?
        public Boolean isK5()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K5)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
		// Czy K5II ?
        public Boolean isK5II()
        {
            Boolean retVal = false;

			if (cameraId == PSLR_ID1_K5II)
			{
                retVal = true;
            }
            return (retVal);
        }

		// Czy K5IIS ?
		public Boolean isK5IIS()
		{
			Boolean retVal = false;

			if (cameraId == PSLR_ID1_K5IIS)
			{
				retVal = true;
			}
			return (retVal);
		}

        //
        // Czy K10D ?
        public Boolean isK10D()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K10D)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy GX10 ?
        public Boolean isGX10()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_GX10)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy K20D ?
        public Boolean isK20D()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K20D)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy GX20 ?
        public Boolean isGX20()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_GX20)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy K200D ?
        public Boolean isK200D()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K200D)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy K100D ?
        public Boolean isK100D()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K100D)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy K110D ?
        public Boolean isK110D()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K110D)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // Czy K100D Super ?
        public Boolean isK100D_S()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K100D_S)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // K2000, K-m ?
        public Boolean isK2000()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_K2000)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // K2000, K-m ?
        public Boolean isKm()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_KM)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
        // 645D ?
        public Boolean is645D()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_645D)
            {
                retVal = true;
            }
            return (retVal);
        }
		// Czy Q ?
        public Boolean isQ()
        {
            Boolean retVal = false;

            if (cameraId == PSLR_ID1_Q)
            {
                retVal = true;
            }
            return (retVal);
        }
        //
		// K-01 ?
		public Boolean isK01()
		{
			Boolean retVal = false;

			if (cameraId == PSLR_ID1_K01)
			{
				retVal = true;
			}
			return (retVal);
		}

		// K-30 ?
		public Boolean isK30()
		{
			Boolean retVal = false;

			if (cameraId == PSLR_ID1_K30)
			{
				retVal = true;
			}
			return (retVal);
		}

		// K-50 ?
		public Boolean isK50()
		{
			Boolean retVal = false;

			if (cameraId == PSLR_ID1_K50)
			{
				retVal = true;
			}
			return (retVal);
		}

		// K-500 ?
		public Boolean isK500()
		{
			Boolean retVal = false;

			if (cameraId == PSLR_ID1_K500)
			{
				retVal = true;
			}
			return (retVal);
		}
		
		//
		// K-3 ?
        public Boolean isK3()
        {
            Boolean retVal = false;

			if (cameraId == PSLR_ID1_K3)
			{
                retVal = true;
            }
            return (retVal);
        }
		//
		// Bierze z tablicy istniejacych wartosci interesujacy zakres
		//
        public Int32[] getPartTab(Int32[] tab, Int32 minVal, Int32 maxVal)
        {
            // If minVal is absent from tab, minIdx stays 0. If maxVal is absent, maxIdx stays 0,
            // so the result holds at most tab[0], and the allocation throws when minIdx is above 1.
            // Both bounds must exist in tab, with minVal first.
            int minIdx = 0;
            int maxIdx = 0;
            int idx = 0;
            int size;
            Int32[] retTab;

            // Scans every element, so a duplicated value keeps its last position.
            foreach (Int32 i in tab)
            {
                if (i == minVal)
                {
                    minIdx = idx;
                }
                if (i == maxVal)
                {
                    maxIdx = idx;
                }
                idx++;
            }

            // Both bounds are inclusive: slicing allIsoTab_1ev from 200 to 6400 gives 200..6400,
            // which is 6 entries.
            size = maxIdx - minIdx + 1;
            retTab = new Int32[size];

            // The result is a new array, so later changes to the master list do not affect it.
            Array.Copy(tab, minIdx, retTab, 0, size);

            return (retTab);
        }
        //
		//
		// Zapobigamy inkonsistencji - niektore aparaty zwracaja nieprawidlowa metoda ekspozycji w zaleznosch od ustawien innych grup funkcji  
		//
        public int corectExposureValue(int exposure)
        {
            int exposureVal;

            // Folds alternative codes onto one exposure method: 6->4, 7 and 10->5, 11->8, 12->9.
            // All other codes pass through unchanged.
            switch (exposure)
            {
                case 6:
                    exposureVal = (int)DslrControl.exposureMode.TV;
                    break;
                case 7:
                case 10:
                    exposureVal = (int)DslrControl.exposureMode.AV;
                    break;
                case 11:
                    exposureVal = (int)DslrControl.exposureMode.Manual;
                    break;
                case 12:
                    exposureVal = (int)DslrControl.exposureMode.Bulb;
                    break;
                default:
                    exposureVal = exposure;
                    break;
            }
            return (exposureVal);
        }
        //
        // exposure->userExposureMode
        public int getUserModeForExposure(int exposure)
        {
            DslrControl.userExposureMode retVal;

            // Maps each exposureMode enum value to the userExposureMode value of the same name.
            switch ((DslrControl.exposureMode)exposure)
            {
                case DslrControl.exposureMode.Program:
                    retVal = DslrControl.userExposureMode.Program;
                    break;
                case DslrControl.exposureMode.Green:
                    retVal = DslrControl.userExposureMode.Green;
                    break;
                case DslrControl.exposureMode.TV:
                    retVal = DslrControl.userExposureMode.TV;
                    break;
                case DslrControl.exposureMode.AV:
                    retVal = DslrControl.userExposureMode.AV;
                    break;
                case DslrControl.exposureMode.TAv:
                    retVal = DslrControl.userExposureMode.TAv;
                    break;
                case DslrControl.exposureMode.Sens:
                    retVal = DslrControl.userExposureMode.Sens;
                    break;
                case DslrControl.exposureMode.Bulb:
                    retVal = DslrControl.userExposureMode.Bulb;
                    break;
                case DslrControl.exposureMode.Manual:
                    retVal = DslrControl.userExposureMode.Manual;
                    break;
                case DslrControl.exposureMode.X_Sync:
                    retVal = DslrControl.userExposureMode.X_Sync;
                    break;
                default:
                    // Any unmapped exposure code is reported as Manual.
                    retVal = DslrControl.userExposureMode.Manual;
                    break;
            }
            return ((int)retVal);
        }
	}
}
