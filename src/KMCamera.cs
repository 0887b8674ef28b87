/*
 * Reuses the K2000 tables and status offsets; only ID and name change.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class KMCamera : K2000Camera {
        public KMCamera() {
            cameraId = PSLR_ID1_KM;
            cameraName = "K-M";
        }
    }
}
