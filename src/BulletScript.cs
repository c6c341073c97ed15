/*
 * Drives one fired bullet. It is pushed upward at start and destroyed after 1.5 seconds.
 * SetAmmoType picks its sprite and a damage name. On hitting an Enemy-tagged object it spawns an
 * impact, passes that name to EnemyReceiveDamage, plays the shared sound and destroys itself.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	public Sprite he;
	public Sprite ap;
	public Sprite emp;
	public Sprite nuke;
	string bulletType;
	public GameObject damageImpact;
	GameObject soundPlayer;
	void Awake()
	{
		soundPlayer = GameObject.Find("SoundPlayer2");
	}
	// Use this for initialization
	void Start () {
		rigidbody2D.AddForce(new Vector2(0f, 500f));
		Destroy(gameObject, 1.5f);
	}
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Values outside 1 to 4 change nothing, so bulletType stays null if no valid type was ever
	/// set.
	/// </summary>
	public void SetAmmoType(int ammoType) {
		switch(ammoType)
		{
		case 1: // HE shot
			GetComponent<SpriteRenderer>().sprite = he;
			bulletType = "Hull";
			break;
		case 2: // AP shot
			GetComponent<SpriteRenderer>().sprite = ap;
			bulletType = "Armor";
			break;
		case 3: // EMP shot
			GetComponent<SpriteRenderer>().sprite = emp;
			bulletType = "Shield";
			break;
		case 4: // Nuke shot
			GetComponent<SpriteRenderer>().sprite = nuke;
			bulletType = "Nuke";
			break;
		}
	}
	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.tag == "Enemy") {
			Instantiate(damageImpact, new Vector2(this.transform.position.x, this.transform.position.y), Quaternion.Euler(0,-180,0));
			col.gameObject.GetComponent<EnemyScript>().EnemyReceiveDamage(bulletType);
			soundPlayer.GetComponent<AudioSource>().Play();
			Destroy(this.gameObject);
		}
	}
}
