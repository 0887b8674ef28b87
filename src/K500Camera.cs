/*
 * Inherits all K5Camera behaviour; only the model ID and name change.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class K500Camera : K5Camera {
        public K500Camera() {
            cameraId = PSLR_ID1_K500;
            cameraName = "K500";
        }
    }
}
