using UnityEngine;

public class HeroCard : MonoBehaviour
{
}
