/*
 * Walks a first-time player through releasing a left key, a right key and space, tweening each
 * guide forward once. After all three it shows the ammo guide for 6 seconds and stores
 * DoneTutorial as true in PlayerPrefs, the same key LifeScript sets at game over, so later runs
 * hide the guides at start.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour {
	public GameObject GuideLeft;
	public GameObject GuideRight;
	public GameObject GuideShoot;
	public GameObject GuideAmmo;
	public bool doneHull;
	public bool doneArmor;
	public bool doneShield;
	bool doneLeft;
	bool doneRight;
	bool doneShoot;
	int tutorialCount;
	
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetString("DoneTutorial") == "true") {
			GuideLeft.SetActive(false);
			GuideRight.SetActive(false);
			GuideShoot.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (PlayerPrefs.GetString("DoneTutorial") != "true") {
			if(Input.GetKeyUp("a") || Input.GetKeyUp("left")) {
				if(!doneLeft){
					GuideLeft.GetComponent<SpecialsTweening>().ForwardTween();
					tutorialCount++;	
					doneLeft = true;
				}
			}
			if(Input.GetKeyUp("d") || Input.GetKeyUp("right")) {
				if(!doneRight){
					GuideRight.GetComponent<SpecialsTweening>().ForwardTween();
					tutorialCount++;	
					doneRight = true;
				}
			}
			if(Input.GetKeyUp("space") && !doneShoot){
				GuideShoot.GetComponent<SpecialsTweening>().ForwardTween();
				GuideShoot.GetComponent<SpecialsTweening>().ForwardAlpha();
				tutorialCount++;	
				doneShoot = true;
			}
		}
			// Raising the count to 4 makes this block run once; it sits outside the DoneTutorial
			// test because that test turns false in this same block.
			if(tutorialCount == 3){
				GuideAmmo.GetComponent<SpecialsTweening>().ForwardTween();
				StartCoroutine(ReadingTutorial(6f));
				PlayerPrefs.SetString("DoneTutorial","true");
				tutorialCount++;
			}
	}
	
		IEnumerator ReadingTutorial(float waitTime){
		
			yield return new WaitForSeconds(waitTime);
			GuideAmmo.GetComponent<SpecialsTweening>().ReverseTween();
		
	}
}
