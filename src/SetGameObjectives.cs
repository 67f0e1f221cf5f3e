/*
 * Sets one kill target for the level stored in PlayerPrefs "Level" and checks every frame whether
 * the matching counter has reached it. Start fills the target and headline texts through
 * SetObjectives, then zeroes every total_ counter. These counters are public static and nothing in
 * this class increments them. Update calls CheckLevelCompletion, which shows the current count
 * and, once the target is met, starts LevelComplete. After 2.5 seconds that coroutine saves
 * "LevelEnd" and loads the MissionComplete scene. Level numbers outside 1 to 10 match no case, so
 * nothing is set or checked for them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SetGameObjectives : MonoBehaviour {
	
	/// <summary>
	/// Per-animal targets; only the one for the current level is assigned, and being static a value
	/// keeps whatever was last set until overwritten.
	/// </summary>
	public static int Objective_Fox_Count , Objective_Bear_Count , Objective_Deer_Count ,Objective_Elephant_Count , Objective_Sheep_Count , Objective_Cow_Count , Objective_Zebra_Count , Objective_Stag_Count , Objective_CHICKEN_Count , Objective_RABBIT_Count , Objective_GOAT_Count;
	
	public TextMesh Objectives_Count;
	public TextMesh Total_Objectives;
	public TextMesh Start_Objective_Text;
	
	/// <summary>
	/// Running counts per animal, zeroed in Start and compared against the targets in
	/// CheckLevelCompletion.
	/// </summary>
	public static int total_Stag_Count ,total_Fox_Count , total_Bear_Count , total_Deer_Count , total_Elephant_Count , total_Sheep_Count , total_Cow_Count , total_Zebra_Count , total_CHICKEN_Count , total_RABBIT_Count , total_GOAT_Count;

	public GameObject TArget_parent;
	
	
	void Start()
	{
		// SetObjectives reads none of the total_ counters, so zeroing them afterwards does not
		// change the targets.
		SetObjectives();
		total_Stag_Count = 0;
		total_Fox_Count = 0;
        total_Bear_Count = 0;
        total_Deer_Count = 0;
        total_Elephant_Count = 0;
        total_Sheep_Count = 0;
        total_Cow_Count = 0;
        total_Zebra_Count = 0;
		total_GOAT_Count = 0;
        total_CHICKEN_Count = 0;
        total_RABBIT_Count = 0;
	}
	
	void Update()
	{
		// Runs every frame, so the count display stays current and completion is noticed in the
		// frame the counter reaches the target.
		CheckLevelCompletion();
		
	
		
	}
	/// <summary>
	/// Clears the mission headline after three seconds when run as a coroutine.
	/// </summary>
	IEnumerator Empty_Flash_Text()
	{
		yield return new WaitForSeconds(3.0f);
		Start_Objective_Text.text = string.Empty;
	}
	void SetObjectives()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, which matches no case and leaves every
		// text and target untouched.
		switch(PlayerPrefs.GetInt("Level"))
		{
		
			case 1: Objective_RABBIT_Count = 2;
					// For level 1 this text becomes "/ 2".
					Objectives_Count.text = "/ "+Objective_RABBIT_Count.ToString();
					Start_Objective_Text.text = "Kill 2 Rabits to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			// Levels 2 and 8 share the chicken target, 1 and 9 the rabbit target, and 3 and 10 the
			// stag target, each case overwriting the shared static.
			case 2: Objective_CHICKEN_Count = 4;
					Objectives_Count.text = "/ "+Objective_CHICKEN_Count.ToString();
					Start_Objective_Text.text = "Kill 4 Chickens to Stay Alive \nand to Unlock Next Mission...!";
					break;
				
			case 3: Objective_Stag_Count = 3;
					Objectives_Count.text = "/ "+Objective_Stag_Count.ToString();
					Start_Objective_Text.text = "Kill 3 Stags to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			case 4: Objective_Sheep_Count = 3;
					Objectives_Count.text = "/ "+Objective_Sheep_Count.ToString();
					Start_Objective_Text.text = "Kill 3 Sheeps to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			case 5: Objective_GOAT_Count = 3;
					Objectives_Count.text = "/ "+Objective_GOAT_Count.ToString();
					Start_Objective_Text.text = "Kill 3 Goats to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			case 6: Objective_Zebra_Count = 3;
					Objectives_Count.text = "/ "+Objective_Zebra_Count.ToString();
					Start_Objective_Text.text = "Attack on 3 Zebras to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			case 7: Objective_Cow_Count = 3;
					Objectives_Count.text = "/ "+Objective_Cow_Count.ToString();
					Start_Objective_Text.text = "Kill 3 Cows to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			case 8: Objective_CHICKEN_Count = 5;
					Objectives_Count.text = "/ "+Objective_CHICKEN_Count.ToString();
					Start_Objective_Text.text = "Kill 5 Chickens to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			case 9:	Objective_RABBIT_Count = 5;
					Objectives_Count.text = "/ "+Objective_RABBIT_Count.ToString();
					Start_Objective_Text.text = "Kill 5 Rabits to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
			case 10:Objective_Stag_Count = 3;
					Objectives_Count.text = "/ "+Objective_Stag_Count.ToString();
					Start_Objective_Text.text = "Kill 3 Stags to Stay Alive \nand to Unlock Next Mission...!";
					break;
			
		}
	}
	
	/// <summary>
	/// The 2.5 second wait runs in scaled time, so a lowered Time.timeScale stretches it.
	/// </summary>
	IEnumerator LevelComplete()
	{
		yield return new WaitForSeconds(2.5f);
		PlayerPrefs.SetString("LevelEnd", "LevelComplete");
		Application.LoadLevel("MissionComplete");
	}
	/// <summary>
	/// Mirrors the cases of SetObjectives so that each level compares the same animal it set. The
	/// &gt;= test also accepts overshoot, so level 3 with 4 stags against a target of 3 completes.
	/// Once the test holds it is still true on later frames, and each of those frames starts
	/// another LevelComplete until the scene changes.
	/// </summary>
	void CheckLevelCompletion()
	{
		switch(PlayerPrefs.GetInt("Level"))
		{
		
			// Total_Objectives shows the raw count, for example "1" after one rabbit on level 1.
			case 1: Total_Objectives.text = total_RABBIT_Count.ToString();
					if(total_RABBIT_Count >= Objective_RABBIT_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
			
			case 2: Total_Objectives.text = total_CHICKEN_Count.ToString();
				
					if(total_CHICKEN_Count >= Objective_CHICKEN_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
				
			case 3: Total_Objectives.text = total_Stag_Count.ToString();
				
					if(total_Stag_Count >= Objective_Stag_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
		
			case 4:	Total_Objectives.text = total_Sheep_Count.ToString();
				
					if(total_Sheep_Count >= Objective_Sheep_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
			
			case 5: Total_Objectives.text = total_GOAT_Count.ToString();
				
					if(total_GOAT_Count >= Objective_GOAT_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
		
			case 6: Total_Objectives.text = total_Zebra_Count.ToString();
				
					if(total_Zebra_Count >= Objective_Zebra_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
			
			case 7: Total_Objectives.text = total_Cow_Count.ToString();
				
					if(total_Cow_Count >= Objective_Cow_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
			
			case 8: Total_Objectives.text = total_CHICKEN_Count.ToString();
				
					if(total_CHICKEN_Count >= Objective_CHICKEN_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
			
			case 9: Total_Objectives.text = total_RABBIT_Count.ToString();
				
					if(total_RABBIT_Count >= Objective_RABBIT_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
			
			case 10: Total_Objectives.text = total_Stag_Count.ToString();
				
					if(total_Stag_Count >= Objective_Stag_Count)
					{
						StartCoroutine(LevelComplete());
					}
					break;
			
		}
		
	}
	
	
}
