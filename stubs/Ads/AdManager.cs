// Stand-in for the ad network's scene component (not rebuilt): GameController only holds it.
using UnityEngine;

public class AdManager : MonoBehaviour
{
}
