// Stand-in for Unity's standard image effects (UnityStandardAssets.ImageEffects): empty, since no
// renderer is rebuilt; CamEffect switches them with enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class VignetteAndChromaticAberration : MonoBehaviour { }
	public class ScreenOverlay : MonoBehaviour { }
}
