/*
 * Inherits all K5Camera behaviour; only the model ID and name change.
 */
using System.IO.Ports;

namespace PK_Tether {
    public class K50Camera : K5Camera {
        public K50Camera() {
            cameraId = PSLR_ID1_K50;
            cameraName = "K50";
        }
    }
}
