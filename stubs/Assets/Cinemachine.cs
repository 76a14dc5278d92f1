// Plain stand-in for Cinemachine (namespace Cinemachine): a virtual camera that keeps its targets.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow { get; set; }

        public Transform LookAt { get; set; }
    }
}
