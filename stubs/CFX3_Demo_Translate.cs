// Stand-in for the Cartoon FX demo translate script: a movement of effect art, not drawn here.
using UnityEngine;

public class CFX3_Demo_Translate : MonoBehaviour
{
}
