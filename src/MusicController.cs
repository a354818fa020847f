using UnityEngine;

public class MusicController : MonoBehaviour
{
}
