// Stand-in for the Standard Assets camera script SmoothFollow, not its code: its object takes the
// target's position each frame.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {
        public Transform target;

        void Update()
        {
            if (target != null) transform.position = target.position;
        }
    }
}
