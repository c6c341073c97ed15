using UnityEngine;

public class NukeScript : MonoBehaviour {
	public GameObject nukeShell;
	public GameObject whiteSquare;
	GameObject[] enemies;
	// Use this for initialization
	void Start () {
		DropNuke();
		Invoke("FillSquare",1);
		Invoke("DestroyEnemies",2);

	}
	
	void DropNuke(){
		//animate nuke comming down during throw
		nukeShell.GetComponent<Animation>().Play();
		Destroy(nukeShell, 1);
	}
	
	void FillSquare(){
		//animate flinding the square from the middle to the sides
		whiteSquare.GetComponent<Animation>().Play();
	}
	
	void DestroyEnemies(){
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
			for (int i = 0; i < enemies.Length; i++) {

				enemies[i].GetComponent<EnemyScript>().EnemyReceiveDamage("Nuke");
			}
		Destroy(gameObject);
	}

}
