/*
 * Keeps a special meter from 0 to 100 filled by scrap and shown as a fraction on the attached
 * UIProgressBar. Reaching 25, 50 and 75 tweens three special icons forward, and falling below
 * tweens them back. Keys 1, 2 and 3 spend 25, 50 or 75 to fire the barrel's nuke shot, spawn
 * orbitalNuke at the origin, or heal the life bar by 20.
 */
using UnityEngine;

public class SpecialScript : MonoBehaviour
{

	float specialFilled;
	float convertedSpecial;
	public GameObject lifeBar;
	public GameObject barrel;
	public GameObject railSpecial;
	public GameObject nukeSpecial;
	public GameObject heal20Special;
	public GameObject orbitalNuke;
	public AudioSource gunsound;
	public float scrapValue = 2;
	
	public void RecieveScrap(){
		specialFilled += scrapValue;
		convertedSpecial = specialFilled/100;
		GetComponent<UIProgressBar>().value = convertedSpecial; 
		
		if(specialFilled > 100)
			specialFilled = 100;
		
		// Each threshold is checked separately, so at 80 all three icons are sent forward again on
		// every scrap.
		if(specialFilled >= 25)	
			railSpecial.GetComponent<SpecialsTweening>().ForwardTween();
		if(specialFilled >= 50)	
			nukeSpecial.GetComponent<SpecialsTweening>().ForwardTween();
		if(specialFilled >= 75)
			heal20Special.GetComponent<SpecialsTweening>().ForwardTween();
		
	}
	
	// Update is called once per frame
	void Update () {
		
	
			if(Input.GetKeyDown("1") && specialFilled >= 25){
			SpendScrap(25);
					barrel.GetComponent<ShootScript>().NukePressed();
			gunsound.Play();
		}
			
			if(Input.GetKeyDown("2") && specialFilled >= 50){
			SpendScrap(50);
				Instantiate(orbitalNuke, new Vector3 (0,0,0),Quaternion.identity);
			gunsound.Play();
		}
			if(Input.GetKeyDown("3") && specialFilled >=75){
				SpendScrap(75);
				HealAmount(20);
		}
	
	}
	
	void SpendScrap(float scrapUsed){
		specialFilled -= scrapUsed;
		convertedSpecial = specialFilled/100;
		GetComponent<UIProgressBar>().value = convertedSpecial; 
		
		if(specialFilled < 0)
			specialFilled = 0;
		
		// Spending 50 from 80 leaves 30, so only the 75 and 50 icons are tweened back.
		if(specialFilled < 75)
			heal20Special.GetComponent<SpecialsTweening>().ReverseTween();
		if(specialFilled < 50)
			nukeSpecial.GetComponent<SpecialsTweening>().ReverseTween();
		if(specialFilled < 25)
			railSpecial.GetComponent<SpecialsTweening>().ReverseTween();
		
		
	}
	
	void HealAmount(float amountToHeal){
		lifeBar.GetComponent<LifeScript>().HealDamage(amountToHeal);
	}
}
