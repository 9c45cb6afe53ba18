/*
 * Spawns waves of pooled opponents from the level table. Each wave comes half a second after Start
 * or after a Spawn call and reads LevelList.List at actualLevel. For each entry it places es small
 * and eb big opponents at random spots within the entry's bounds, mapped through
 * BackgroundSizeScript. The level index advances after every wave, so repeated Spawn calls walk
 * through the table from the starting level.
 */
using UnityEngine;
using System;

public class OpponentSpawnScript : MonoBehaviour
{
	public GameObject[] Enemies;
	public BackgroundSizeScript sizeScript;
	public GameObject player;
	private int actualLevel;

	private static OpponentSpawnScript instance;

	void Start ()
	{
		instance = this;
		Invoke ("SpawnWave", 0.5f);
		actualLevel = (int)AppSettings.Level;
		player = AppSettings.PlayerObject;

	}

	private void Update ()
	{
	}

	private void SpawnWave ()
	{
				int[] lane = new int[] {
						0,
						2,
						4,
						6
				};
				
				// One pool type, 0, 2, 4 or 6, is drawn per wave and used by all of its opponents.
				int enemyType = lane [UnityEngine.Random.Range (0, lane.Length)];

				for (int i = 0; i < LevelList.List [actualLevel].Enemies.Length; i++) {
						Setup s = LevelList.List [actualLevel].Enemies [i];
						for (int j = 0; j < s.es; j++) {
								Vector2 spawnPos = sizeScript.GetPosition (UnityEngine.Random.Range (s.w1, s.w2), UnityEngine.Random.Range (s.h1, s.h2));
								GameObject enemy = EnemyPoolerScript.current.GetPooledObject (enemyType);
								enemy.transform.position = new Vector3 (spawnPos.x, spawnPos.y, -1);
								enemy.SetActive (true);
						}

						for (int j = 0; j < s.eb; j++) {
								Vector2 spawnPos = sizeScript.GetPosition (UnityEngine.Random.Range (s.w1, s.w2), UnityEngine.Random.Range (s.h1, s.h2));
								GameObject enemy = EnemyBigPoolerScript.current.GetPooledObject (enemyType);
								enemy.transform.position = new Vector3 (spawnPos.x, spawnPos.y, -1);
								enemy.SetActive (true);
						}
				}

				actualLevel++;
		}

	public static OpponentSpawnScript GetInstance ()
	{
		return instance;
	}

	public void Spawn ()
	{

		Invoke ("SpawnWave", 0.5f);
	}
}
