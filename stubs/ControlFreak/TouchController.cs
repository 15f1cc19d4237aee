// Stand-in for Control Freak's TouchController: a plain script (the scripts only enable/disable it).
using UnityEngine;

public class TouchController : MonoBehaviour
{
}
