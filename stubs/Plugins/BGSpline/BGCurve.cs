// Stand-in for BansheeGz BGSpline (BansheeGz.BGSpline.Curve): the game names the namespace only, so the curve component is empty.
using UnityEngine;

namespace BansheeGz.BGSpline.Curve
{
	public class BGCurve : MonoBehaviour {}
}
