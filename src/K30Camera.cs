/*
 * Inherits all K5Camera behaviour; only the model ID and name change.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class K30Camera : K5Camera {
        public K30Camera() {
            cameraId = PSLR_ID1_K30;
            cameraName = "K30";
        }
    }
}
