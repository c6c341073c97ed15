/*
 * Spawns enemies at this object's height on a repeating timer, picking from a slice of enemyList
 * chosen by the score on scoreLabel, and skips a spawn when allowedEnemies objects tagged Enemy
 * already exist.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawnScript : MonoBehaviour {
	public GameObject[] enemyList;
	GameObject[] spawnedEnemies;
	int currentScore;
	public int enemySpawnInterval = 4;
	public int allowedEnemies = 5;
	public GameObject scoreLabel;
	// Use this for initialization
	void Start () {
		SpawnEnemy();
	}
	
	void SpawnEnemy(){
		spawnedEnemies = GameObject.FindGameObjectsWithTag("Enemy");
		currentScore = scoreLabel.GetComponent<BasicScore>().score;
		// Bands pick indices 0-2 below 300, 3-5 up to 599, 3-8 up to 1000 and 6-8 above; a
		// negative score matches no band and spawns nothing.
		if (spawnedEnemies.Length < allowedEnemies){
			if(currentScore <= 1000){
				if (currentScore >= 0 && currentScore < 300){
					RollForEnemy(0,3);
				}
				
				if (currentScore >= 300 && currentScore < 600){
					RollForEnemy(3,6);
				}
				
				if (currentScore >= 600 && currentScore <= 1000){
					RollForEnemy(3,9);
				}	
			}
			
			else 
				RollForEnemy(6,9);

			
		}
		// Rearmed on every call, whether or not an enemy spawned.
		StartCoroutine(SpawnCooldown());
	}
	
	void RollForEnemy(int minValue, int maxValue){
			int spawnX = Random.Range(-4,6);
			int enemyIndex = Random.Range(minValue,maxValue);
			Instantiate(enemyList[enemyIndex], new Vector2(spawnX, transform.position.y), Quaternion.Euler(0,0,-180));

	}
	
	IEnumerator SpawnCooldown(){
		yield return new WaitForSeconds(enemySpawnInterval);
		SpawnEnemy();
	}
}
