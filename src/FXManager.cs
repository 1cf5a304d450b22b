/*
 * Scene singleton that plays combat effects. Blood effects spawn through assigned
 * FXPrefabSpawners, and two bat swarm particle systems move between batEnemyFXSStartPos and an
 * enemy. The bat methods are coroutines for callers to yield on. batSwarmEnemyFXMoveToEnemy
 * activates the swarm and flies it in, and batSwarmEnemyFXHide flies it back to the start point,
 * then stops and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class FXManager : MonoSingleton<FXManager>
{
    public FXPrefabSpawner enemyBloodFX;
    public FXPrefabSpawner enemyBloodCritFX;
    public FXPrefabSpawner enemyBloodBiteFX;
    public FXPrefabSpawner playerBloodFX;

	public ParticleSystem batSwarmEnemyFX;
    public ParticleSystem batSwarmStartFX;
    public Transform batEnemyFXSStartPos;

	public void spawnEnemyBloodFX()
    {
		enemyBloodFX.Spawn();
    }

    public void spawnEnemyBloodCritFX()
    {
        enemyBloodCritFX.Spawn();
    }

    public void spawnEnemyBloodBiteFX()
    {
        // The bite effect spawns detached at the spawner's world position, so it stays where it
        // appeared.
        enemyBloodBiteFX.Spawn(true);
    }

    public void spawnPlayerBloodFX()
    {
        playerBloodFX.Spawn();
    }

    public IEnumerator batSwarmEnemyFXMoveToEnemy(Transform enemyTransform)
    {
        batSwarmEnemyFX.gameObject.SetActive(true);
        batSwarmEnemyFX.Play(true);
        // The enemy position is read once, so the swarm heads to where the enemy stood when the
        // call was made.
        Vector3 target = enemyTransform.position; 
        yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(batSwarmEnemyFX.transform, target, 0.3f));
    }

	public IEnumerator batSwarmEnemyFXHide()
    {
        Vector3 target = batEnemyFXSStartPos.position;
        yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(batSwarmEnemyFX.transform, target, 0.3f));
        batSwarmEnemyFX.Stop(true);
        batSwarmEnemyFX.gameObject.SetActive(false);
    }

    public IEnumerator batSwarmStartFXPlay(Transform enemyTransform)
    {
        batSwarmStartFX.gameObject.SetActive(true);
        // The swarm is placed at the start point before Play, and Play runs a frame later.
        batSwarmStartFX.transform.position = batEnemyFXSStartPos.position;
        yield return null;
        batSwarmStartFX.Play(true);
        Vector3 target = enemyTransform.position;
        yield return StartCoroutine(H.SmoothMoveToVectorRoutineNoZ(batSwarmStartFX.transform, target, 0.3f));
    }
}
