/*
 * Declares an empty SortingLayerAttribute and an empty component listed in the UnityToolbag
 * component menu.
 */
using UnityEngine;
namespace UnityToolbag
{
	public class SortingLayerAttribute : PropertyAttribute
    {
    }
	[AddComponentMenu("UnityToolbag/SortingLayerExposed")]
    public class SortingLayerExposed : MonoBehaviour
    {
    }
}
