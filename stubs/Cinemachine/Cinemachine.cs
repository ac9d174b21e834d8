// Stand-in for Cinemachine: the brain (a camera component the scripts switch on and off) and the
// virtual camera with its lens field of view. Nothing drives the camera.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour { }

    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public LensSettings m_Lens = new LensSettings { FieldOfView = 60f };
    }
}
