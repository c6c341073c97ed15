/*
 * Fires one of four ammo kinds from the barrel, each with its own cooldown. A press method checks
 * its kind's flag, then ShootGun plays the firing animation and smoke, spawns a shell given ammo
 * number 1 to 4, sets the flag and refills that kind's sprite to 1. Update drains the sprite's
 * fill by deltaTime over the cooldown time, and a coroutine clears the flag after the same wait.
 */
using UnityEngine;
using System.Collections;
 
public class ShootScript : MonoBehaviour {
	public GameObject ammoShell;
	public GameObject smokeBurst;
	public GameObject smokeFire;
	public GameObject heCooldown;
	public GameObject apCooldown;
	public GameObject empCooldown;
	public GameObject nukeCooldown;
	public float heCooldownTime;
	public float apCooldownTime;
	public float empCooldownTime;
	public float nukeCooldownTime;
	bool heIsOnCooldown;
	bool apIsOnCooldown;
	bool empIsOnCooldown;
	bool nukeIsOnCooldown;
	
	void Update () {
		if(heIsOnCooldown){
			// With heCooldownTime 2 at 60 frames per second, each frame removes about 0.0083,
			// emptying the sprite in 2 seconds as the coroutine clears the flag.
			heCooldown.GetComponent<UISprite>().fillAmount -= Time.deltaTime / heCooldownTime;
		}
		if(apIsOnCooldown){
			apCooldown.GetComponent<UISprite>().fillAmount -= Time.deltaTime / apCooldownTime;
		}
		if(empIsOnCooldown){
			empCooldown.GetComponent<UISprite>().fillAmount -= Time.deltaTime / empCooldownTime;
		}
		if(nukeIsOnCooldown){
			nukeCooldown.GetComponent<UISprite>().fillAmount -= Time.deltaTime / nukeCooldownTime;
		}
	
	}
	
	public void HEPressed(){
		if(!heIsOnCooldown)
			ShootGun(1, heCooldownTime);
	}
	
	
	public void APPressed (){
		if(!apIsOnCooldown)
			ShootGun(2,apCooldownTime);	
	}
	
	public void EMPPressed (){
		if(!empIsOnCooldown)
			ShootGun(3,empCooldownTime);
	}
	
	public void NukePressed(){
		if(!nukeIsOnCooldown)
			ShootGun(4,nukeCooldownTime);
	}


	/// <summary>
	/// ammo is expected to be 1 to 4; another value still fires a shell but sets no cooldown, and
	/// the coroutine then finishes without waiting.
	/// </summary>
	void ShootGun(int ammo, float coolDownToUse){
		//play the shooting animation
		animation.Play();
		smokeBurst.GetComponent<ParticleSystem>().Play();
		smokeFire.GetComponent<ParticleSystem>().Play();
		GameObject currentAmmo;
		currentAmmo = Instantiate (ammoShell, new Vector2 (transform.position.x, transform.position.y),Quaternion.identity) as GameObject; 
		currentAmmo.GetComponent<BulletScript>().SetAmmoType(ammo);
		//put the fired kind on cooldown while its sprite drains
		switch(ammo){
		case 1 : heIsOnCooldown = true; heCooldown.GetComponent<UISprite>().fillAmount = 1; break;
		case 2 : apIsOnCooldown = true; apCooldown.GetComponent<UISprite>().fillAmount = 1; break;
		case 3 : empIsOnCooldown = true; empCooldown.GetComponent<UISprite>().fillAmount = 1; break;
		case 4 : nukeIsOnCooldown = true; nukeCooldown.GetComponent<UISprite>().fillAmount = 1; break;
		}
		// The coroutine clears the flag set above; the Update drain for that kind keeps running
		// until it does.
		StartCoroutine(ManageCooldowns(coolDownToUse, ammo));
	}
	
	IEnumerator ManageCooldowns(float waitTime, int selectedCooldown){
		switch(selectedCooldown){
		
		case 1 : //HE selected

			yield return new WaitForSeconds(waitTime);
			heIsOnCooldown = false;
			break;
			
		case 2 : //AP selected
			yield return new WaitForSeconds(waitTime);
			apIsOnCooldown = false;
			break;
		
		case 3 : //EMP selected
			yield return new WaitForSeconds(waitTime);
			empIsOnCooldown = false;
			break;
			
		case 4 : //Nuke selected
			yield return new WaitForSeconds(waitTime);
			nukeIsOnCooldown = false;
			break;
		}
	}
}
