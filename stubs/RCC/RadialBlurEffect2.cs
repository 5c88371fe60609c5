// Stand-in for the radial blur camera effect used with Realistic Car Controller; enabled = blur on, nothing is drawn.
using UnityEngine;

public class RadialBlurEffect2 : MonoBehaviour
{
}
