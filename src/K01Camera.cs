/*
 * Inherits all K5Camera behaviour; only the model ID and name change.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class K01Camera : K5Camera {
        public K01Camera() {
            cameraId = PSLR_ID1_K01;
            cameraName = "K-01";
        }
    }
}
