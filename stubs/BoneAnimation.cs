// Stand-in for the SmoothMoves BoneAnimation asset: an animation that is not drawn here.
using UnityEngine;

namespace SmoothMoves
{
    public class BoneAnimation : MonoBehaviour
    {
    }
}
