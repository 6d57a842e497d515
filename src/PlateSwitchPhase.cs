using UnityEngine;

public class PlateSwitchPhase : MonoBehaviour
{
}
