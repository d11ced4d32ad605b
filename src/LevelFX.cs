/*
 * Holds a scene-wide instance that keeps one inactive copy each of the wood, metal and snow crash
 * particle prefabs. The copies are made one frame after start.
 */
using UnityEngine;
using System.Collections;

public class LevelFX : MonoBehaviour {
	public static LevelFX Instance;

	[SerializeField]
	GameObject woodCrashParticle;

	[SerializeField]
	GameObject metalCrashParticle;

	[SerializeField]
	GameObject snowCrashParticle;


	GameObject woodParticlePool;

	GameObject metalParticlePool;

	GameObject snowParticlePool;

	int particlePoolCount = 1;

	void Awake () {
		Instance = this;
	}

	IEnumerator Start () {
		// Waits one frame before creating the copies.
		yield return null;
		PoolParticles();
	}

	void PoolParticles(){
		for (int i = 0; i < particlePoolCount; i++) {
			woodParticlePool = Custom.CreateObject(woodCrashParticle, null);
			woodParticlePool.SetActive(false);

			metalParticlePool = Custom.CreateObject(metalCrashParticle, null);
			metalParticlePool.SetActive(false);

			snowParticlePool = Custom.CreateObject(snowCrashParticle, null);
			snowParticlePool.SetActive(false);
		}
	}

	public GameObject GetPooledParticle(string tag){
		if(tag == Tags.wood) return woodParticlePool;
		if(tag == Tags.snow) return snowParticlePool;
		return metalParticlePool;
	}
}
