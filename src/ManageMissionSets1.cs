/*
 * Every frame, re-evaluates the nine stage conditions that ManageMissionSets uses. It does not
 * change "missioncompleted" or grant rewards. Instead, it writes a persistent "showedN" flag the
 * first time stage N's conditions hold. Because each condition also requires that flag to be
 * unset, each flag is written at most once. In each block, mission is set to 1 and then straight
 * back to 0, so code reading it after Update sees 0.
 */
using UnityEngine;

public class ManageMissionSets1 : MonoBehaviour
{
	public static int mission;

	// Use this for initialization
	void Start()
	{
		mission = 0;
		
	}

	// Update is called once per frame
	void Update()
	{

	
			
		// The && chain stops at the first false term, so most frames read only "coins" and perhaps
		// "missioncompleted" for each block.
		if(PlayerPrefs.GetInt("coins") >= 250 && PlayerPrefs.GetInt("missioncompleted") == 0 &&PlayerPrefs.GetInt("bottle") >=2  && PlayerPrefs.GetInt("Magnet") >= 1 && PlayerPrefs.GetInt("showed1")!=1)
		{
			mission = 1;
			// Saved in PlayerPrefs, so the flag survives restarts and blocks this condition from
			// firing again.
			PlayerPrefs.SetInt("showed1", 1);
			mission = 0;
		}
		
		// Gated on "missioncompleted" being 1, so showed2 can only be set after ManageMissionSets
		// has advanced the stage to 1.
		if(PlayerPrefs.GetInt("coins") >= 750 && PlayerPrefs.GetInt("missioncompleted") == 1 &&PlayerPrefs.GetInt("Magnet") >=4  && PlayerPrefs.GetInt("SkateBoard") >= 2&& PlayerPrefs.GetInt("showed2")!=1)
		{
			
			mission =1;
			PlayerPrefs.SetInt("showed2", 1);
			mission = 0;

		
		}
		if(PlayerPrefs.GetInt("coins") >= 1000 && PlayerPrefs.GetInt("missioncompleted") == 2 &&PlayerPrefs.GetInt("bottle") >=4  && PlayerPrefs.GetInt("SkateBoard") >= 12&& PlayerPrefs.GetInt("BuyStefani") == 1 && PlayerPrefs.GetInt("showed3")!=1)
		{
			mission =1;
			PlayerPrefs.SetInt("showed3", 1);
			mission = 0;
		}
		if(PlayerPrefs.GetInt("coins") >= 2500&& PlayerPrefs.GetInt("missioncompleted") == 3 &&PlayerPrefs.GetInt("bottle") >=6  && PlayerPrefs.GetInt("BuyJasper") == 1 && PlayerPrefs.GetInt("BuyCab2") == 1 && PlayerPrefs.GetInt("showed4")!=1)
		{
			mission =1;
			PlayerPrefs.SetInt("showed4", 1);
			mission = 0;

		}
		
			if(PlayerPrefs.GetInt("coins") >= 5000 && PlayerPrefs.GetInt("missioncompleted") == 4 &&PlayerPrefs.GetInt("bottle") >=10 && PlayerPrefs.GetInt("showed5")!=1)
			{
				mission =1;
				PlayerPrefs.SetInt("showed5", 1);
				mission = 0;
				
			}
			if(PlayerPrefs.GetInt("coins") >= 10000 && PlayerPrefs.GetInt("missioncompleted") == 5 && PlayerPrefs.GetInt("showed6")!=1)
			{
				mission =1;
				PlayerPrefs.SetInt("showed6", 1);
				
				mission = 0;
	
			}
			if(PlayerPrefs.GetInt("coins") >= 50000 && PlayerPrefs.GetInt("missioncompleted") == 6 && 
			PlayerPrefs.GetInt("BuyCab3") == 1&& PlayerPrefs.GetInt("showed7")!=1)
			{
				mission =1;
				PlayerPrefs.SetInt("showed7", 1);
				
				mission = 0;
	
			}
			if(PlayerPrefs.GetInt("coins") >= 1000000 && PlayerPrefs.GetInt("missioncompleted") == 7 && 
			PlayerPrefs.GetInt("BuyGoogle2") == 1 && PlayerPrefs.GetInt("showed8")!=1)
			{
				mission =1;
				PlayerPrefs.SetInt("showed8", 1);
				
				mission = 0;

		
			}
			// The last block is stage 8, so "missioncompleted" values of 9 or higher match nothing
			// here.
			if(PlayerPrefs.GetInt("coins") >= 5000000 && PlayerPrefs.GetInt("missioncompleted") == 8 &&PlayerPrefs.GetInt("bottle") >=50&& PlayerPrefs.GetInt("showed9")!=1)
			{
				mission =1;
				PlayerPrefs.SetInt("showed9", 1);
				
				mission = 0;
		
			}
		
			
	
	}
	void MissionAgainZero()
	{
		mission = 0;
	}
}
