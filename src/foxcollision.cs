/*
 * Handles the fox's collisions with animals tagged "Enemy". On contact it freezes player input and
 * both animals, slows time and switches to a second camera for a short attack scene, then scores
 * the hit. OnCollisionEnter retags the animal, starts Collision_Action to give control back, and
 * calls IncreaseCountValue, which reads the name stored in LastHitObject. IncreaseCountValue adds
 * to ScoreValue, bumps static counters on SetGameObjectives, saves "ScoreValue" in PlayerPrefs and
 * starts delay to clear the flash text. OnCollisionExit moves zebra, lion and bear back to their
 * idle or roar animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class foxcollision : MonoBehaviour {
  public Camera MainCam;
  public Camera SecondCam;
  public GameObject joystick1, joystick2;
  /// <summary>
  /// Running total for this run, copied into PlayerPrefs under "ScoreValue" each time
  /// IncreaseCountValue runs.
  /// </summary>
  int  ScoreValue;
   public TextMesh scoretextmesh;
   public TextMesh flash_text;
   public GameObject pauseBtn;
   public AudioClip red_deerSound;
   public AudioClip FoxSound;
   public AudioClip sheepSound;
   public AudioClip bearSound;
   public AudioClip GoatSound;
   public AudioClip zebraSound;
   public AudioClip RabitSound;
   public AudioClip ChikenSound;
   public AudioClip LionSound;
  public AudioClip CowSound;
   /// <summary>
   /// Name of the last animal scored; OnCollisionEnter sets it just before calling
   /// IncreaseCountValue, which reads it, so that call order matters.
   /// </summary>
   private string LastHitObject;
   void Start () 
	{
		// The saved score starts at zero, matching the ScoreValue field, which starts at 0 in each
		// instance.
		PlayerPrefs.SetInt("ScoreValue",0);
		PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
			
	}
    void OnCollisionEnter(Collision foxwith)
    { 
        // Only animals still tagged "Enemy" start the attack; the retag below means later contacts
        // with the same animal skip this whole block.
        if (foxwith.collider.tag == "Enemy")
        {
         pauseBtn.SetActive(false);
         gameObject.GetComponent<Animation>().Stop();
         gameObject.GetComponentInParent<PlayerScript>().enabled = false;
         joystick1.GetComponent<Renderer>().enabled = false;
		 joystick2.GetComponent<Renderer>().enabled = false;
         foxwith.collider.gameObject.GetComponent<hoMove>().Stop();
                foxwith.collider.gameObject.GetComponent<hoMove>().enabled = false;
                foxwith.collider.gameObject.GetComponent<Animation>().Stop();
                gameObject.transform.LookAt(foxwith.collider.gameObject.transform);
             // Slow motion for the attack scene; coroutine waits use scaled time, so at 0.2 the
             // one-second waits in Collision_Action and delay take about five real seconds.
             Time.timeScale = 0.2f;
            MainCam.enabled = false;
			SecondCam.enabled = true;
            SecondCam.GetComponent<Animation>().Play();
           // This retag is what lets each animal be scored only once.
           foxwith.collider.tag ="Untagged";
           LastHitObject = foxwith.collider.name;
           foxwith.collider.gameObject.transform.LookAt(gameObject.transform);
            // The coroutine's first wait keeps the camera swap and frozen input set above in place
            // for one scaled second.
            StartCoroutine(Collision_Action());
			IncreaseCountValue();
            gameObject.GetComponent<Animation>().Play("getHit");
            // CompleteOthers makes bite start only after getHit has finished.
            gameObject.GetComponent<Animation>().PlayQueued("bite",QueueMode.CompleteOthers);
            if(foxwith.collider.gameObject.name.Equals("RABBIT")
                || foxwith.collider.gameObject.name.Equals("COW")
                || foxwith.collider.gameObject.name.Equals("CHICKEN")
                || foxwith.collider.gameObject.name.Equals("GOAT")
                || foxwith.collider.gameObject.name.Equals("STAG_")
                || foxwith.collider.gameObject.name.Equals("SHEEP")
                || foxwith.collider.gameObject.name.Equals("COW")
                )
            {
                foxwith.collider.gameObject.GetComponent<Animation>().Play("death");
            }
            else if (foxwith.collider.gameObject.name.Equals("ZEBRA"))
            {
                foxwith.collider.gameObject.GetComponent<Animation>().Play("getHit");
            }

			// Moves the other object's third child (index 2) to layer 0, the Default layer;
			// GetChild throws if that object has fewer than three children.
			foxwith.gameObject.transform.GetChild(2).gameObject.layer= 0 ; 

               // The sound is chosen by the animal's GameObject name; names not listed here play
               // no sound in this block.
               switch(foxwith.collider.gameObject.name)
               {
                 case "STAG_":
                 case "DEER":
                 case "COW":
                 case "GOAT":
					Camera.main.GetComponent<AudioSource>().PlayOneShot(red_deerSound);
                   break;
                 
                 case "SHEEP":
					Camera.main.GetComponent<AudioSource>().PlayOneShot(sheepSound);
                   break;

                 case "BEAR":
					Camera.main.GetComponent<AudioSource>().PlayOneShot(bearSound);
                   break;

                 case "ZEBRA":
					Camera.main.GetComponent<AudioSource>().PlayOneShot(zebraSound);
                   break;

                 case "RABBIT":
					Camera.main.GetComponent<AudioSource>().PlayOneShot(RabitSound);
                   break;

                 case "CHICKEN":
					Camera.main.GetComponent<AudioSource>().PlayOneShot(ChikenSound);
                   break;

               }


        }
		// These checks run on every collision, whether or not the block above ran. The other
		// object is "Untagged" both for an animal just retagged above and for one scored earlier,
		// so touching a scored zebra, lion or bear replays its reaction.
		if(foxwith.collider.gameObject.name.Equals("ZEBRA")
		&&foxwith.gameObject.tag == "Untagged")
		{
			foxwith.collider.gameObject.GetComponent<Animation>().Play("getHit");
		}
         else if(foxwith.collider.gameObject.name.Equals("Lion_An")
          &&foxwith.gameObject.tag == "Untagged")
          {
                 foxwith.collider.gameObject.transform.LookAt(gameObject.transform);
                 foxwith.collider.gameObject.GetComponent<Animation>().Play("Lion_Howl");
            Camera.main.GetComponent<AudioSource>().PlayOneShot(LionSound);
          }
        else if(foxwith.collider.gameObject.name.Equals("BEAR")
         &&foxwith.gameObject.tag == "Untagged")
         {
                 foxwith.collider.gameObject.transform.LookAt(gameObject.transform);
                 foxwith.collider.gameObject.GetComponent<Animation>().Play("2LegsRoar");
            Camera.main.GetComponent<AudioSource>().PlayOneShot(bearSound);
         }
      
    }

     
    void OnCollisionExit(Collision foxwith) 
    {
         // Puts the animal back into a resting animation once contact ends; other names are left
         // as they are.
         if (foxwith.collider.gameObject.name.Equals("ZEBRA"))
         {
			foxwith.collider.gameObject.GetComponent<Animation>().Play("idleLookAround");
         }
         else if (foxwith.collider.gameObject.name.Equals("Lion_An"))
         {
            foxwith.collider.gameObject.GetComponent<Animation>().Play("Lion_Idle");
         }
         else if(foxwith.collider.gameObject.name.Equals("BEAR"))
		{
		 foxwith.collider.gameObject.GetComponent<Animation>().Play("4LegsRoar");
		 }
          

    }

 
   /// <summary>
   /// Ends the attack scene after one scaled second. It undoes the LookAt turn by zeroing local
   /// rotation, swaps back to the main camera, and re-enables the movement script, joysticks and
   /// pause button hidden in OnCollisionEnter.
   /// </summary>
   IEnumerator Collision_Action() 
    {
	     yield return new WaitForSeconds(1.0f);
      gameObject.transform.localRotation = Quaternion.Euler(0, 0, 0);  

        MainCam.enabled = true;
		SecondCam.enabled = false;

        gameObject.GetComponentInParent<PlayerScript>().enabled = true;
        joystick1.GetComponent<Renderer>().enabled = true;
		joystick2.GetComponent<Renderer>().enabled = true;
		pauseBtn.SetActive(true);
       
    }
	// Scoring of the Animalas
  void IncreaseCountValue()
  {
    // Names with no case leave ScoreValue unchanged, but the score is still rewritten and saved
    // below. Example: with ScoreValue 40 and LastHitObject "SHEEP", ScoreValue becomes 40 plus
    // Scoring.SheepScore.
    switch(LastHitObject)
        {
			case "CHICKEN":
				SetGameObjectives.total_CHICKEN_Count++;
				ScoreValue += Scoring.CHICKENScore;
           		flash_text.text = "CHICKEN + " + Scoring.CHICKENScore.ToString();
				scoretextmesh.text="CHICKEN + " +Scoring.CHICKENScore;
		 	break;
          case "STAG_":
				SetGameObjectives.total_Stag_Count++;
				ScoreValue += Scoring.StagScore;
            	flash_text.text = "STAG + " + Scoring.StagScore.ToString();
				Debug.Log("SetGameObjectives.total_Stag_Count" + SetGameObjectives.total_Stag_Count);
           	break;
				case "FOX":
				SetGameObjectives.total_Fox_Count++;
				ScoreValue += Scoring.FoxScore;
				flash_text.text = "FOX + " + Scoring.FoxScore.ToString();
				break;
		 case "BEAR":
		 		SetGameObjectives.total_Bear_Count++;
				ScoreValue += Scoring.BearScore;
            	flash_text.text = "BEAR + " + Scoring.BearScore.ToString();
				break;
		case "ZEBRA":
		 		SetGameObjectives.total_Zebra_Count++;
				ScoreValue += Scoring.ZebraScore;
            	flash_text.text = "ZEBRA + " + Scoring.ZebraScore.ToString();
				break;
		case "ELEPHANT":
		 		SetGameObjectives.total_Elephant_Count++;
				ScoreValue += Scoring.ElephantScore;
            	flash_text.text = "ELEPHANT + " + Scoring.ElephantScore.ToString();
				break;
		case "COW":
		 		SetGameObjectives.total_Cow_Count++;
				ScoreValue += Scoring.CowScore;
            	flash_text.text = "COW + " + Scoring.CowScore.ToString();
				scoretextmesh.text="COW + " +Scoring.CowScore;


                break;
		case "SHEEP":
		 		SetGameObjectives.total_Sheep_Count++;
				ScoreValue += Scoring.SheepScore;
            	flash_text.text = "SHEEP + " + Scoring.SheepScore.ToString();
				break;
		 case "DEER":
		 		SetGameObjectives.total_Deer_Count++;
				ScoreValue += Scoring.DeerScore;
            	flash_text.text = "DEER + " + Scoring.DeerScore.ToString();
				break;
		case "RABBIT":
		 		SetGameObjectives.total_RABBIT_Count++;
				ScoreValue += Scoring.RabbitScore;
            	flash_text.text = "RABBIT+" + Scoring.RabbitScore.ToString();
				break;
		case "GOAT":
		 		SetGameObjectives.total_GOAT_Count++;
				ScoreValue += Scoring.GOATScore;
            	flash_text.text = "GOAT+" + Scoring.GOATScore.ToString();
				break;

        }
            // Replaces any per-animal label set in the switch with the running total.
            scoretextmesh.text = ScoreValue.ToString ();
           // Save Score
           PlayerPrefs.SetInt("ScoreValue",ScoreValue);
           PlayerPrefs.Save();
          
         // Each hit starts its own delay, so a delay left over from an earlier hit can clear a
         // later hit's text if the two hits fall within one scaled second.
         StartCoroutine(delay());
         
         
         
  }
     /// <summary>
     /// Clears the flash text one scaled second after a hit, or about five real seconds while
     /// Time.timeScale stays at 0.2.
     /// </summary>
     IEnumerator delay()
     {
         yield return new WaitForSeconds(1.0f);
         flash_text.text = string.Empty;

     }

 
}
