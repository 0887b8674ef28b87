/*
 * Maps a pair of integer identifiers, a family number and a code number, to a lens name string
 * held in a fixed table inside the class. The table is built as a per-instance array of a private
 * struct when a lenses_t object is created, and getLensName is the only member that reads it. A
 * caller passes both numbers, and the method scans the table for an entry whose family and code
 * both match. It returns that entry's name, or, when nothing matches, a text built from the two
 * numbers in hexadecimal. Nothing in the class changes after construction, so repeated calls with
 * the same pair give the same string.
 */
namespace PK_Tether
{
    /// <summary>
    /// table of lens ids and lens names
    /// </summary>
    public class lenses_t
    {
        /// <summary>
        /// One row of the lookup table: the two numbers that together form the key, plus the text
        /// returned for them. Being private and nested, it is visible only inside lenses_t, so
        /// callers reach names only through getLensName.
        /// </summary>
        struct lensType
        {
            /// <summary>
            /// First half of the key, compared with the ID1 argument of getLensName. Many rows
            /// share a family, so this value alone does not pick an entry; family 0x04, for
            /// instance, has dozens of rows.
            /// </summary>
            public int Family;
            /// <summary>
            /// Second half of the key, compared with ID2. The same code appears under several
            /// families with different names: code 0x00 under families 0x00, 0x01, 0x02 and 0x03
            /// gives four different strings, so a match needs both fields.
            /// </summary>
            public int Code;
            /// <summary>
            /// Text handed back unchanged by getLensName on a match. Several rows carry the same
            /// text under different keys, such as "PENTAX-FA 100-300mm F4.5-5.6" at family 0x05
            /// with codes 0x10 and 0x62, so a name does not identify a single key.
            /// </summary>
            public string name;
            /// <summary>
            /// constructor for the struct
            /// </summary>
            /// <param name="ID1">family id of the lens</param>
            /// <param name="ID2">code id of the lens</param>
            /// <param name="Name">name of the lens</param>
            public lensType(int ID1, int ID2, string Name)
            {
                // The constructor only copies its arguments into the fields by position, ID1 to
                // Family and ID2 to Code; swapping the first two arguments in a table row would
                // file that name under a different key without any error.
                Family = ID1;
                // Both key fields are full ints even though every table value fits in a byte, so
                // the comparison in getLensName is exact. A caller passing 0x104 as ID2 will not
                // match code 0x04.
                Code = ID2;
                name = Name;
            }
        }

        /// <summary>
        /// Rows are written in ascending order of family and then code, but the lookup scans
        /// linearly and does not rely on that order. No family and code pair appears twice, so each
        /// key yields one name. If a duplicate pair were added, the row nearer the top would win,
        /// because the scan stops at the first match. The array is an instance field, so every
        /// lenses_t object allocates its own copy of the table.
        /// </summary>
        private lensType[] lenses = {
            new lensType(0x00,0x00, "M-42 or No Lens"),
            new lensType(0x01,0x00, "K or M Lens"),
            new lensType(0x02,0x00, "A Series Lens"),
            new lensType(0x03,0x00, "Sigma"),
            new lensType(0x03,0x11, "PENTAX-FA SOFT 85mm F2.8"),
            new lensType(0x03,0x12, "PENTAX-F 1.7X AF ADAPTER"),
            new lensType(0x03,0x13, "PENTAX-F 24-50mm F4"),
            new lensType(0x03,0x14, "PENTAX-F 35-80mm F4-5.6"),
            new lensType(0x03,0x15, "PENTAX-F 80-200mm F4.7-5.6"),
            new lensType(0x03,0x16, "PENTAX-F FISH-EYE 17-28mm F3.5-4.5"),
            new lensType(0x03,0x17, "PENTAX-F 100-300mm F4.5-5.6 or Sigma Lens"),
            new lensType(0x03,0x18, "PENTAX-F 35-135mm F3.5-4.5"),
            new lensType(0x03,0x19, "PENTAX-F 35-105mm F4-5.6 or Sigma or Tokina Lens"),
            new lensType(0x03,0x1A, "PENTAX-F* 250-600mm F5.6 ED[IF]"),
            new lensType(0x03,0x1B, "PENTAX-F 28-80mm F3.5-4.5 or Tokina Lens"),
            new lensType(0x03,0x1C, "PENTAX-F 35-70mm F3.5-4.5 or Tokina Lens"),
            new lensType(0x03,0x1D, "PENTAX-F 28-80mm F3.5-4.5 or Sigma or Tokina Lens"),
            new lensType(0x03,0x1E, "PENTAX-F 70-200mm F4-5.6"),
            new lensType(0x03,0x1F, "PENTAX-F 70-210mm F4-5.6 or Tokina or Takumar Lens"),
            new lensType(0x03,0x20, "PENTAX-F 50mm F1.4"),
            new lensType(0x03,0x21, "PENTAX-F 50mm F1.7"),
            new lensType(0x03,0x22, "PENTAX-F 135mm F2.8 [IF]"),
            new lensType(0x03,0x23, "PENTAX-F 28mm F2.8"),
            new lensType(0x03,0x24, "Sigma 20mm F1.8 EX DG Aspherical RF"),
            new lensType(0x03,0x26, "PENTAX-F* 300mm F4.5 ED[IF]"),
            new lensType(0x03,0x27, "PENTAX-F* 600mm F4 ED[IF]"),
            new lensType(0x03,0x28, "PENTAX-F MACRO 100mm F2.8"),
            new lensType(0x03,0x29, "PENTAX-F MACRO 50mm F2.8 or Sigma Lens"),
            new lensType(0x03,0x2C, "Sigma or Tamron Lens (3 44)"),
            new lensType(0x03,0x2E, "Sigma Lens"),
            new lensType(0x03,0x32, "PENTAX-FA 28-70mm F4 AL"),
            new lensType(0x03,0x33, "Sigma 28mm F1.8 EX DG Aspherical Macro"),
            new lensType(0x03,0x34, "PENTAX-FA 28-200mm F3.8-5.6 AL[IF] or Tamron Lens"),
            new lensType(0x03,0x35, "PENTAX-FA 28-80mm F3.5-5.6 AL"),
            new lensType(0x03,0xF7, "PENTAX-DA FISH-EYE 10-17mm F3.5-4.5 ED[IF]"),
            new lensType(0x03,0xF8, "PENTAX-DA 12-24mm F4 ED AL[IF]"),
            new lensType(0x03,0xFA, "PENTAX-DA 50-200mm F4-5.6 ED"),
            new lensType(0x03,0xFB, "PENTAX-DA 40mm F2.8 Limited"),
            new lensType(0x03,0xFC, "PENTAX-DA 18-55mm F3.5-5.6 AL"),
            new lensType(0x03,0xFD, "PENTAX-DA 14mm F2.8 ED[IF]"),
            new lensType(0x03,0xFE, "PENTAX-DA 16-45mm F4 ED AL"),
            new lensType(0x03,0xFF, "Sigma Lens"),
            new lensType(0x04,0x01, "PENTAX-FA SOFT 28mm F2.8"),
            new lensType(0x04,0x02, "PENTAX-FA 80-320mm F4.5-5.6"),
            new lensType(0x04,0x03, "PENTAX-FA 43mm F1.9 Limited"),
            new lensType(0x04,0x06, "PENTAX-FA 35-80mm F4-5.6"),
            new lensType(0x04,0x0C, "PENTAX-FA 50mm F1.4"),
            new lensType(0x04,0x0F, "PENTAX-FA 28-105mm F4-5.6 [IF]"),
            new lensType(0x04,0x10, "Tamron AF 80-210mm F4-5.6 (178D)"),
            new lensType(0x04,0x13, "Tamron SP AF 90mm F2.8 (172E)"),
            new lensType(0x04,0x14, "PENTAX-FA 28-80mm F3.5-5.6"),
            new lensType(0x04,0x15, "Cosina AF 100-300mm F5.6-6.7"),
            new lensType(0x04,0x16, "Tokina 28-80mm F3.5-5.6"),
            new lensType(0x04,0x17, "PENTAX-FA 20-35mm F4 AL"),
            new lensType(0x04,0x18, "PENTAX-FA 77mm F1.8 Limited"),
            new lensType(0x04,0x19, "Tamron SP AF 14mm F2.8"),
            new lensType(0x04,0x1A, "PENTAX-FA MACRO 100mm F3.5 or Cosina Lens"),
            new lensType(0x04,0x1B, "Tamron AF 28-300mm F3.5-6.3 LD Aspherical[IF] Macro (185D/285D)"),
            new lensType(0x04,0x1C, "PENTAX-FA 35mm F2 AL"),
            new lensType(0x04,0x1D, "Tamron AF 28-200mm F3.8-5.6 LD Super II Macro (371D)"),
            new lensType(0x04,0x22, "PENTAX-FA 24-90mm F3.5-4.5 AL[IF]"),
            new lensType(0x04,0x23, "PENTAX-FA 100-300mm F4.7-5.8"),
            new lensType(0x04,0x24, "Tamron AF70-300mm F4-5.6 LD Macro"),
            new lensType(0x04,0x25, "Tamron SP AF 24-135mm F3.5-5.6 AD AL (190D)"),
            new lensType(0x04,0x26, "PENTAX-FA 28-105mm F3.2-4.5 AL[IF]"),
            new lensType(0x04,0x27, "PENTAX-FA 31mm F1.8AL Limited"),
            new lensType(0x04,0x29, "Tamron AF 28-200mm Super Zoom F3.8-5.6 Aspherical XR [IF] Macro (A03)"),
            new lensType(0x04,0x2B, "PENTAX-FA 28-90mm F3.5-5.6"),
            new lensType(0x04,0x2C, "PENTAX-FA J 75-300mm F4.5-5.8 AL"),
            new lensType(0x04,0x2D, "Tamron Lens"),
            new lensType(0x04,0x2E, "PENTAX-FA J 28-80mm F3.5-5.6 AL"),
            new lensType(0x04,0x2F, "PENTAX-FA J 18-35mm F4-5.6 AL"),
            new lensType(0x04,0x31, "Tamron SP AF 28-75mm F2.8 XR Di (A09)"),
            new lensType(0x04,0x33, "PENTAX-D FA 50mm F2.8 MACRO"),
            new lensType(0x04,0x34, "PENTAX-D FA 100mm F2.8 MACRO"),
            new lensType(0x04,0x4B, "Tamron SP AF 70-200mm F2.8 Di LD [IF] Macro (A001)"),
            new lensType(0x04,0xE5, "PENTAX-DA 18-55mm F3.5-5.6 AL II"),
            new lensType(0x04,0xE6, "Tamron SP AF 17-50mm F2.8 XR Di II"),
            new lensType(0x04,0xE7, "PENTAX-DA 18-250mm F3.5-6.3 ED AL [IF]"),
            new lensType(0x04,0xED, "Samsung/Schneider D-XENOGON 10-17mm F3.5-4.5"),
            new lensType(0x04,0xEF, "Samsung D-XENON 12-24mm F4 ED AL [IF]"),
            new lensType(0x04,0xF3, "PENTAX-DA 70mm F2.4 Limited"),
            new lensType(0x04,0xF4, "PENTAX-DA 21mm F3.2 AL Limited"),
            new lensType(0x04,0xF5, "Schneider D-XENON 50-200mm F4-5.6"),
            new lensType(0x04,0xF6, "Schneider D-XENON 18-55mm F3.5-5.6"),
            new lensType(0x04,0xF7, "PENTAX-DA FISH-EYE 10-17mm F3.5-4.5 ED[IF]"),
            new lensType(0x04,0xF8, "PENTAX-DA 12-24mm F4 ED AL [IF]"),
            new lensType(0x04,0xF9, "Tamron XR DiII 18-200mm F3.5-6.3"),
            new lensType(0x04,0xFA, "PENTAX-DA 50-200mm F4-5.6 ED"),
            new lensType(0x04,0xFB, "PENTAX-DA 40mm F2.8 Limited"),
            new lensType(0x04,0xFC, "PENTAX-DA 18-55mm F3.5-5.6 AL"),
            new lensType(0x04,0xFD, "PENTAX-DA 14mm F2.8 ED[IF]"),
            new lensType(0x04,0xFE, "PENTAX-DA 16-45mm F4 ED AL"),
            new lensType(0x5,0x01, "PENTAX-FA* 24mm F2 AL[IF]"),
            new lensType(0x5,0x02, "PENTAX-FA 28mm F2.8 AL"),
            new lensType(0x5,0x03, "PENTAX-FA 50mm F1.7"),
            new lensType(0x5,0x04, "PENTAX-FA 50mm F1.4"),
            new lensType(0x5,0x05, "PENTAX-FA* 600mm F4 ED[IF]"),
            new lensType(0x5,0x06, "PENTAX-FA* 300mm F4.5 ED[IF]"),
            new lensType(0x5,0x07, "PENTAX-FA 135mm F2.8 [IF]"),
            new lensType(0x5,0x08, "PENTAX-FA MACRO 50mm F2.8"),
            new lensType(0x5,0x09, "PENTAX-FA MACRO 100mm F2.8"),
            new lensType(0x5,0x0A, "PENTAX-FA* 85mm F1.4 [IF]"),
            new lensType(0x5,0x0B, "PENTAX-FA* 200mm F2.8 ED[IF]"),
            new lensType(0x5,0x0C, "PENTAX-FA 28-80mm F3.5-4.7"),
            new lensType(0x5,0x0D, "PENTAX-FA 70-200mm F4-5.6"),
            new lensType(0x5,0x0E, "PENTAX-FA* 250-600mm F5.6 ED[IF]"),
            new lensType(0x5,0x0F, "PENTAX-FA 28-105mm F4-5.6"),
            new lensType(0x5,0x10, "PENTAX-FA 100-300mm F4.5-5.6"),
            new lensType(0x5,0x62, "PENTAX-FA 100-300mm F4.5-5.6"),
            new lensType(0x6,0x01, "PENTAX-FA* 85mm F1.4 [IF]"),
            new lensType(0x6,0x02, "PENTAX-FA* 200mm F2.8 ED[IF]"),
            new lensType(0x6,0x03, "PENTAX-FA* 300mm F2.8 ED[IF]"),
            new lensType(0x6,0x04, "PENTAX-FA* 28-70mm F2.8 AL"),
            new lensType(0x6,0x05, "PENTAX-FA* 80-200mm F2.8 ED[IF]"),
            new lensType(0x6,0x06, "PENTAX-FA* 28-70mm F2.8 AL"),
            new lensType(0x6,0x07, "PENTAX-FA* 80-200mm F2.8 ED[IF]"),
            new lensType(0x6,0x08, "PENTAX-FA 28-70mm F4AL"),
            new lensType(0x6,0x09, "PENTAX-FA 20mm F2.8"),
            new lensType(0x6,0x0A, "PENTAX-FA* 400mm F5.6 ED[IF]"),
            new lensType(0x6,0x0D, "PENTAX-FA* 400mm F5.6 ED[IF]"),
            new lensType(0x6,0x0E, "PENTAX-FA* MACRO 200mm F4 ED[IF]"),
            new lensType(0x7,0x00, "PENTAX-DA 21mm F3.2 AL Limited"),
            new lensType(0x7,0x3A, "PENTAX-D FA Macro 100mm F2.8 WR"),
            new lensType(0x7,0x4B, "Tamron SP AF 70-200mm F2.8 Di LD [IF] Macro (A001)"),
            new lensType(0x7,0xD4, "Pentax-DA 50mm F1.8"),
            new lensType(0x7,0xD5, "PENTAX-DA 40mm F2.8 XS"),
            new lensType(0x7,0xD6, "PENTAX-DA 35mm F2.4 AL"),
            new lensType(0x7,0xD8, "PENTAX-DA L 55-300mm F4-5.8 ED"),
            new lensType(0x7,0xD9, "PENTAX-DA 50-200mm F4-5.6 ED WR"),
            new lensType(0x7,0xDA, "PENTAX-DA 18-55mm F3.5-5.6 AL WR"),
            new lensType(0x7,0xDC, "Tamron SP AF 10-24mm F3.5-4.5 Di II LD Aspherical [IF]"),
            new lensType(0x7,0xDE, "PENTAX-DA L 18-55mm F3.5-5.6"),
            new lensType(0x7,0xDF, "Samsung D-XENON 18-55mm F3.5-5.6 II"),
            new lensType(0x7,0xE0, "PENTAX-DA 15mm F4 ED AL Limited"),
            new lensType(0x7,0xE1, "Samsung D-XENON 18-250mm F3.5-6.3"),
            new lensType(0x7,0xE5, "PENTAX-DA 18-55mm F3.5-5.6 AL II"),
            new lensType(0x7,0xE6, "Tamron AF 17-50mm F2.8 XR Di-II LD (Model A16)"),
            new lensType(0x7,0xE7, "PENTAX-DA 18-250mm F3.5-6.3 ED AL [IF]"),
            new lensType(0x7,0xE9, "PENTAX-DA 35mm F2.8 Macro Limited"),
            new lensType(0x7,0xEA, "PENTAX-DA* 300mm F4 ED [IF] SDM (SDM unused)"),
            new lensType(0x7,0xEB, "PENTAX-DA* 200mm F2.8 ED [IF] SDM (SDM unused)"),
            new lensType(0x7,0xEC, "PENTAX-DA 55-300mm F4-5.8 ED"),
            new lensType(0x7,0xEE, "Tamron AF 18-250mm F3.5-6.3 Di II LD Aspherical [IF] Macro"),
            new lensType(0x7,0xF1, "PENTAX-DA* 50-135mm F2.8 ED [IF] SDM (SDM unused)"),
            new lensType(0x7,0xF2, "PENTAX-DA* 16-50mm F2.8 ED AL [IF] SDM (SDM unused)"),
            new lensType(0x7,0xF3, "PENTAX-DA 70mm F2.4 Limited"),
            new lensType(0x7,0xF4, "PENTAX-DA 21mm F3.2 AL Limited"),
            new lensType(0x8,0x04, "Sigma 50mm F1.4 EX DG HSM"),
            new lensType(0x8,0x0C, "Sigma 70-300mm F4-5.6 DG OS"),
            new lensType(0x8,0x0E, "Sigma 17-70mm F2.8-4.0 DC Macro OS HSM"),
            new lensType(0x8,0x10, "Sigma 70-200mm F2.8 EX DG Macro HSM II"),
            new lensType(0x8,0x11, "Sigma 50-500mm F4.5-6.3 DG OS HSM"),
            new lensType(0x8,0x12, "Sigma 8-16mm F4.5-5.6 DC HSM"),
            new lensType(0x8,0x15, "Sigma 17-50mm F2.8 EX DC OS HSM"),
            new lensType(0x8,0x16, "Sigma 85mm F1.4 EX DG HSM"),
            new lensType(0x8,0xD7, "PENTAX-DA 18-135mm F3.5-5.6 ED AL [IF] DC WR"),
            new lensType(0x8,0xE2, "PENTAX-DA* 55mm F1.4 SDM"),
            new lensType(0x8,0xE3, "PENTAX DA* 60-250mm F4 [IF] SDM"),
            new lensType(0x8,0xE8, "PENTAX-DA 17-70mm F4 AL [IF] SDM"),
            new lensType(0x8,0xEA, "PENTAX-DA* 300mm F4 ED [IF] SDM"),
            new lensType(0x8,0xEB, "PENTAX-DA* 200mm F2.8 ED [IF] SDM"),
            new lensType(0x8,0xF1, "PENTAX-DA* 50-135mm F2.8 ED [IF] SDM"),
            new lensType(0x8,0xF2, "PENTAX-DA* 16-50mm F2.8 ED AL [IF] SDM"),
            new lensType(0x8,0xFF, "Sigma Lens"),
            new lensType(0x09,0x00, "645 Manual Lens"),
            new lensType(0x0A,0x00, "645 A Series Lens"),
            new lensType(0x0B,0x01, "PENTAX-FA 645 75mm F2.8"),
            new lensType(0x0B,0x02, "PENTAX-FA 645 45mm F2.8"),
            new lensType(0x0B,0x03, "PENTAX-FA* 645 300mm F4 ED [IF]"),
            new lensType(0x0B,0x04, "PENTAX-FA 645 45-85mm F4.5"),
            new lensType(0x0B,0x05, "PENTAX-FA 645 400mm F5.6 ED [IF]"),
            new lensType(0x0B,0x07, "PENTAX-FA 645 Macro 120mm F4"),
            new lensType(0x0B,0x08, "PENTAX-FA 645 80-160mm F4.5"),
            new lensType(0x0B,0x09, "PENTAX-FA 645 200mm F4 [IF]"),
            new lensType(0x0B,0x0A, "PENTAX-FA 645 150mm F2.8 [IF]"),
            new lensType(0x0B,0x0B, "PENTAX-FA 645 35mm F3.5 AL [IF]"),
            new lensType(0x0B,0x0E, "PENTAX-FA 645 55-110mm F5.6"),
            new lensType(0x0B,0x10, "PENTAX-FA 645 33-55mm F4.5 AL"),
            new lensType(0x0B,0x11, "PENTAX-FA 645 150-300mm F5.6 ED [IF]"),
            new lensType(0x0B,0x12, "PENTAX-D FA 645 55mm F2.8 AL [IF] SDM AW"),
            new lensType(0x0B,0x13, "PENTAX-D FA 645 25mm F4 AL [IF] SDM AW"),
            new lensType(0x0B,0x14, "PENTAX-D FA 645 90mm F2.8 ED AW SR"),
            new lensType(0x15,0x01, "01 Standard Prime 8.5mm F1.9"),
            new lensType(0x15,0x02, "02 Standard Zoom 5-15mm F2.8-4.5"),
            new lensType(0x15,0x03, "03 Fish-eye 3.2mm F5.6"),
            new lensType(0x15,0x04, "04 Toy Lens Wide 6.3mm F7.1"),
            new lensType(0x15,0x05, "05 Toy Lens Telephoto 18mm F8")
        };

        /// <summary>
        /// passing in id1, id2 this looks thru an array of struct 
        /// </summary>
        public string getLensName(int ID1, int ID2)
        {
            // The empty string serves as the not-found marker checked after the loop. It stays
            // empty only when no row matches, since every name in the table is non-empty.
            string rVal = "";
            // Each call may visit every row, which happens whenever the key is absent, so the cost
            // grows with the length of the table.
            foreach (lensType l in lenses)
            {
                // Both halves must equal the arguments. Worked example: ID1 = 0x04 with ID2 = 0x18
                // matches "PENTAX-FA 77mm F1.8 Limited", while ID1 = 0x03 with the same code 0x18
                // matches "PENTAX-F 35-135mm F3.5-4.5" instead.
                if (l.Code == ID2 && l.Family == ID1)
                {
                    rVal = l.name;
                    // Stopping at the first hit ties the result to the topmost matching row and
                    // skips the rest of the table.
                    break;
                }
            }

            // This branch runs only when the loop finished without a match, including for negative
            // numbers or values outside the ranges the table covers.
            if ("" == rVal)
            {
                // The fallback text shows both inputs as uppercase hexadecimal with at least two
                // digits. Example: ID1 = 3, ID2 = 0x25 has no row, because family 0x03 jumps from
                // 0x24 to 0x26, and gives "lens - ID1 03 ID2 25". An input of 0x1A prints as "1A",
                // 0x100 prints as "100" because X2 sets only a minimum width, and -1 prints as
                // "FFFFFFFF".
                rVal = "lens - ID1 " + ID1.ToString("X2") + " ID2 " + ID2.ToString("X2");
            }

            // The result is never empty. A caller gets either a table name or the hexadecimal
            // fallback, so it cannot spot an unknown key by an empty return and would have to
            // recognise the "lens - ID1" text to detect one.
            return rVal;
        }


    }//class
}
