/*
 * Scores the player's contact with this object and updates the shared StaticVariables score and
 * kill counts that ClickListeners checks for a win. A trigger contact with Player counts as a
 * kill: it plays the attack, adds score and shows a popup. It also spawns blood and destroys the
 * object. Kill levels additionally count kills within each animal type's quota. A solid collision
 * with Player scores each time. FuelTank, Car and AeroPlane objects explode instead, are untagged
 * and are removed a second later.
 */
using UnityEngine;
using System.Collections;

public class Collisionwithobjects : MonoBehaviour {
	/// <summary>
	/// Points added per hit. The popup shows this object's tag followed by these points.
	/// </summary>
	public int score;
	public string name;
	/// <summary>
	/// Must be assigned in the inspector; Start hides it, and every scoring path shows it again.
	/// </summary>
	public GameObject textdisplay;
    private AudioSource hitSound;
    public AudioClip hitClip;
	/// <summary>
	/// Held so that destroyObj, called through Invoke, knows what to remove.
	/// </summary>
	GameObject objtoremove;
	GameObject particle;
	// Use this for initialization
	void Start () {
		textdisplay.SetActive(false);
        if (hitClip != null)
        {
            // A sound source is added only when a clip is set. Otherwise hitSound stays null, and
            // OnCollisionEnter checks for that.
            hitSound = gameObject.AddComponent<AudioSource>();
            hitSound.clip = hitClip;
        }
	}
	
	// Update is called once per frame
	void Update () {

	}

	void destroyObj()
	{
			Destroy(objtoremove);
	}
	  void OnTriggerEnter(Collider other)
    {
		if (other.collider.tag.Equals ("Player")) {
						// On kill levels this branch returns after destroying the object, so the
						// general block below does not score the same contact again.
						if (StaticVariables.currentLevel == 2 || StaticVariables.currentLevel == 5 || StaticVariables.currentLevel == 10 || StaticVariables.currentLevel == 15 || StaticVariables.currentLevel == 20) {
			if(StaticVariables.iseffects) {
				GameObject.Find("AttackSound").GetComponent<AudioSource>().Play();
				GameObject.Find("WolfLP-update").animation["Attack"].speed = 1.2f;
				GameObject.Find("WolfLP-update").animation["Attack"].wrapMode = WrapMode.Once;
				GameObject.Find("WolfLP-update").animation.Play ("Attack");
				print ( GameObject.Find("WolfLP-update").animation["Attack"].speed);
				}
				// For example, a "Hen" object worth 50 shows "Hen + 50".
				textdisplay.GetComponent<TextMesh>().text = this.transform.collider.tag + " + "+score.ToString();
				StaticVariables.score += score;
				GameObject.Find("Score").GetComponent<TextMesh>().text = StaticVariables.score +"";
				// collider here is this object's own collider, so the tag tested is the prey's,
				// not the player's.
				if(StaticVariables.currentLevel == 2 && collider.tag.Equals("Zebra")) {
					StaticVariables.kills++;
					GameObject.Find("Target").GetComponent<TextMesh>().text = StaticVariables.kills +"";
				}else if(StaticVariables.currentLevel == 20 && collider.tag.Equals("Rabbit")) {
					GameObject.Find("WolfLP-update").animation.Play ("Attack");
					StaticVariables.kills++;
					GameObject.Find("Target").GetComponent<TextMesh>().text = StaticVariables.kills +"";
				}else if(StaticVariables.currentLevel == 5){
					if(collider.tag.Equals("Hen") || collider.tag.Equals("Sheep")){
						// Kills are capped per type. With hen set to 2, a third hen still adds
						// score but no longer raises kills.
						if(StaticVariables.killhen < StaticVariables.hen && collider.tag.Equals("Hen")) {
							StaticVariables.killhen++;
							StaticVariables.kills++;
						}
						if(StaticVariables.killsheep < StaticVariables.sheep && collider.tag.Equals("Sheep")) {
							StaticVariables.killsheep++;
							StaticVariables.kills++;
						}
						GameObject.Find("Target").GetComponent<TextMesh>().text = StaticVariables.kills +"";
					}
				}else if(StaticVariables.currentLevel == 10){
					if(collider.tag.Equals("Rabbit") || collider.tag.Equals("Zebra")){
						if(StaticVariables.killrabbit < StaticVariables.rabbit && collider.tag.Equals("Rabbit")) {
							StaticVariables.killrabbit++;
							StaticVariables.kills++;
						}
						// On level 10, zebras count against the horse quota that ClickListeners
						// sets.
						if(StaticVariables.killhorse < StaticVariables.horse && collider.tag.Equals("Zebra")) {
							StaticVariables.killhorse++;
							StaticVariables.kills++;
						}
						GameObject.Find("Target").GetComponent<TextMesh>().text = StaticVariables.kills +"";
					}
				}else if(StaticVariables.currentLevel == 15){
					if(collider.tag.Equals("Rabbit") || collider.tag.Equals("Hen")){
						if(StaticVariables.killrabbit < StaticVariables.rabbit && collider.tag.Equals("Rabbit")) {
							StaticVariables.killrabbit++;
							StaticVariables.kills++;
						}
						if(StaticVariables.killhen < StaticVariables.hen && collider.tag.Equals("Hen")) {
							StaticVariables.killhen++;
							StaticVariables.kills++;
						}
						GameObject.Find("Target").GetComponent<TextMesh>().text = StaticVariables.kills +"";
					}
				}
				
				textdisplay.SetActive(true);
				// The popup timer runs on the wolf, as this object is destroyed below.
				StopAllCoroutines();
				GameObject.Find("WolfLP-update").GetComponent<ClickListeners>().StartCoroutine(resetText());
				// The blood effect is a separate instance, so it stays after this object is
				// destroyed.
				particle = (GameObject)Instantiate(Resources.Load("particles/BloodSplat/Blood"),transform.position,transform.rotation);
				Destroy(this.gameObject);
				return;
			}
		}
		// Reached only on ordinary levels. Unlike the kill-level branch, the attack clip plays
		// here even with effects off.
		if (other.collider.tag.Equals ("Player")) {
			if(StaticVariables.iseffects) {
				GameObject.Find("AttackSound").GetComponent<AudioSource>().Play();
			}
				GameObject.Find("WolfLP-update").animation["Attack"].speed = 1.2f;
				GameObject.Find("WolfLP-update").animation["Attack"].wrapMode = WrapMode.Once;
				GameObject.Find("WolfLP-update").animation.Play ("Attack");
				print ( GameObject.Find("WolfLP-update").animation["Attack"].speed);
			textdisplay.GetComponent<TextMesh>().text = this.transform.collider.tag + " + "+score.ToString();
			StaticVariables.score += score;
			GameObject.Find("Score").GetComponent<TextMesh>().text = StaticVariables.score +"";
			textdisplay.SetActive(true);
			StopAllCoroutines();
			GameObject.Find("WolfLP-update").GetComponent<ClickListeners>().StartCoroutine(resetText());
			particle = (GameObject)Instantiate(Resources.Load("particles/BloodSplat/Blood"),transform.position,transform.rotation);
			Destroy(this.gameObject);
		}
    }
	  void OnCollisionEnter(Collision other)
	  {
	    if (other.collider.tag.Equals ("Player")) {
			// The hit sound needs a clip and a running, unpaused game.
			if(hitSound != null && StaticVariables.iseffects && !StaticVariables.isGameOver && !StaticVariables.game_Pause) {
			hitSound.Play();
			}
				// Explosive types explode and are removed after one second. Untagging them skips
				// the generic scoring below, so any further collision in that second scores
				// nothing.
				if (this.collider.tag.Equals ("FuelTank")
				    || this.collider.tag.Equals ("Car")
				    || this.collider.tag.Equals ("AeroPlane")) {
						gameObject.GetComponent<MyDetonator> ().explosionposition = this.transform.position;
						gameObject.GetComponent<MyDetonator> ().makeExplosion ();
						objtoremove = this.gameObject;
						Invoke ("destroyObj", 1);
			textdisplay.GetComponent<TextMesh> ().text = this.transform.collider.tag + " + " + score.ToString ();
			StaticVariables.score += score;
			GameObject.Find("Score").GetComponent<TextMesh>().text = StaticVariables.score +"";
			textdisplay.SetActive (true);
			StopAllCoroutines ();
			GameObject.Find("WolfLP-update").GetComponent<ClickListeners>().StartCoroutine (resetText ());
			gameObject.collider.tag = "Untagged";
				}

				// Other tagged objects stay in place, so each new collision while the game runs
				// adds score again.
				if(!StaticVariables.isGameOver && !StaticVariables.game_Pause && !this.collider.tag.Equals("Untagged")) {
		textdisplay.GetComponent<TextMesh>().text = this.transform.collider.tag + " + "+score.ToString();
				StaticVariables.score += score;
				GameObject.Find("Score").GetComponent<TextMesh>().text = StaticVariables.score +"";
			textdisplay.SetActive(true);
			StopAllCoroutines();
			// The object is not destroyed here, so the popup timer can run on this component.
			StartCoroutine(resetText());
		}
		}
	}
	
	
	/// <summary>
	/// Clears the popup text 1.5 seconds after the hit that started it. A removed object's timer
	/// runs on the wolf, so no later hit stops it.
	/// </summary>
	IEnumerator resetText()
	{ 
		yield return new WaitForSeconds(1.5f);
		textdisplay.GetComponent<TextMesh>().text = string.Empty;
    }
		
		void OnCollisionExit(Collision other) {
		}
}
