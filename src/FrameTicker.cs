/*
 * Calls Tick on the party buff, monster buff and monster managers once per frame, in that order.
 */
using UnityEngine;

public class FrameTicker : MonoBehaviour {
	void Update () {
		PartyBuffManager.Tick();
		MonsterBuffManager.Tick();
		MonsterManager.Tick();
	}
}
