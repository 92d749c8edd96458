// Stand-in for Unity's standard assets and image effects that the scripts switch through
// enabled: the mouse look, the third person camera and the glow effect.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}

public class ThirdPersonCamera : MonoBehaviour
{
}

public class GlowEffect : MonoBehaviour
{
}
