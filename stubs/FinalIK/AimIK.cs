// Stand-in for Final IK's aim solver, used by the scripts only through enabled.
using UnityEngine;

namespace RootMotion.FinalIK
{
	public class AimIK : MonoBehaviour
	{
	}
}
