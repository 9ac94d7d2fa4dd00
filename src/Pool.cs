/*
 * Static access to the SpawnPool on the scene object named GlobalPool; Init must run first.
 * Despawn stops DOTween tweens on a transform before returning it to the pool.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class Pool : object {

	private static SpawnPool globalPool;

	public static Transform GetPoolTransform() {
		return globalPool.transform;
	}

	public static void Init () {
		globalPool = GameObject.Find ("GlobalPool").GetComponent<SpawnPool> ();
	}

	public static Transform Spawn(string prefab_name) {

		return globalPool.Spawn (prefab_name);
	}

	public static void Despawn(Transform xform) {

		xform.DOKill ();
		globalPool.Despawn (xform);
	}

	public static void DespawnAll() {

		globalPool.DespawnAll ();
	}
}
