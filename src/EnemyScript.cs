/*
 * Controls one enemy. It moves down until it passes a random height, then fires on a repeating
 * timer that damages the LifeBar. Each incoming damage name is checked against the tag of the life
 * indicator at index enemyLife, so hits must match the indicators from the highest index down.
 * Removing the last indicator grants scrap and points and destroys the enemy. A Nuke destroys it
 * outright.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {
	public int enemyLife = 4;
	public int enemyPointValue = 10;
	public int enemySpeed = 20;
	public float enemyDamage = 1f;
	public float enemyDelayFireTime = 3f;
	public float enemyFireRateTime = 1f;
	public GameObject damageImpact;
	public GameObject fireEffect;
	public GameObject[] enemyLifeIndicators;
	public AudioSource shootSound;
	GameObject lifeBar;
	GameObject specialBar;
	GameObject scoreLabel;
	GameObject soundPlayer;
	// Stop the enemy at a random location
	float stopLocation;
	void Awake () {
		lifeBar = GameObject.Find("LifeBar");
		specialBar = GameObject.Find("SpecialBar");
		scoreLabel = GameObject.Find("ScoreLabel");
		soundPlayer = GameObject.Find("SoundPlayer");
	}
	void Start () {
		rigidbody2D.AddForce(new Vector2(0f, -enemySpeed));
		// The stop height is a world y between 0 and 1. Update zeroes the velocity once the enemy
		// reaches it.
		stopLocation = Random.Range(0f, 1f);
		// EnemyAttack first runs after enemyDelayFireTime seconds and then every enemyFireRateTime
		// seconds for as long as the enemy exists.
		InvokeRepeating("EnemyAttack", enemyDelayFireTime, enemyFireRateTime);
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.position.y <= stopLocation) {
			rigidbody2D.velocity = new Vector2(0,0);
		}
	}
	
	void EnemyAttack() {
		Instantiate(damageImpact, new Vector2(this.transform.position.x, -3.5f), Quaternion.Euler(0,-180,0));
		fireEffect.GetComponent<ParticleSystem>().Play();
		shootSound.Play();
		lifeBar.GetComponent<LifeScript>().TakeDamage(enemyDamage);
	}
	
	public void EnemyReceiveDamage(string recievedDamageType) {
		if (recievedDamageType == "Nuke") {
			Instantiate(damageImpact, new Vector2(this.transform.position.x, this.transform.position.y), Quaternion.Euler(0,-180,0));
			soundPlayer.GetComponent<AudioSource>().Play();
			Destroy(this.gameObject);
		}
		// Example: with enemyLife 4, a hit counts only if its name equals the tag of indicator 4.
		// A match hides that indicator and drops enemyLife to 3. A wrong type does nothing.
		if (enemyLifeIndicators[enemyLife].tag == recievedDamageType) {
			enemyLifeIndicators[enemyLife].SetActive(false);
			enemyLife--;


				// Reaching -1 means indicator 0, the last one, has just been hidden.
				if (enemyLife == (-1)) { 

					specialBar.GetComponent<SpecialScript>().RecieveScrap();
					scoreLabel.GetComponent<BasicScore>().AddScore(enemyPointValue);        
					Instantiate(damageImpact, new Vector2(this.transform.position.x, this.transform.position.y), Quaternion.Euler(0,-180,0));
					soundPlayer.GetComponent<AudioSource>().Play();

					Destroy(this.gameObject);
				}

		}
	}
}
