// Stand-in for Thinksquirrel's CameraShake asset: a screen effect, not drawn here.
using UnityEngine;

namespace Thinksquirrel.Utilities
{
    public class CameraShake : MonoBehaviour
    {
        public Vector3 shakeAmount;
        public int numberOfShakes;

        public void Shake() { }
    }
}
