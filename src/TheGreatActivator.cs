/*
 * Waits delay seconds after Start, then activates every GameObject in targets.
 */
using UnityEngine;
using System.Collections;

public class TheGreatActivator : MonoBehaviour {

	public GameObject[] targets;
	public float delay = 2.5f;

	IEnumerator Start () {
		yield return new WaitForSeconds(delay);
		foreach (var target in targets) {
			target.SetActive(true);
		}
	}
}
