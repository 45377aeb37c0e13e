// Stands in for Unity's standard-asset image effect MotionBlur: it only holds its setting.
namespace UnityEngine
{
	public class MotionBlur : MonoBehaviour
	{
		public float blurAmount = 0.8f;
	}
}
