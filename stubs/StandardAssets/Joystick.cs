// Stand-in for the Standard Assets joystick (not its code): OnUp lets the stick go, back where it started.
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class Joystick : MonoBehaviour
    {
        private Vector3 startPosition;

        void Start()
        {
            startPosition = transform.position;
        }

        public void OnUp()
        {
            transform.position = startPosition;
        }
    }
}
