/*
 * On Start, advances a saved mission chain held in the PlayerPrefs key "missioncompleted", which
 * runs from 0 to 9. Each check requires the stored stage to equal the previous one, plus
 * thresholds on saved counters such as coins, bottle, Magnet and SkateBoard, or purchase flags. A
 * passing check bumps the stage and adds a reward. The checks run in order within the same Start,
 * so a reward can let the next stage pass at once. Finally, the MissionSets entry indexed by the
 * stage is activated.
 */
using UnityEngine;

public class ManageMissionSets : MonoBehaviour
{
	public GameObject[] MissionSets;
	public static bool mission1;
	public static bool mission2;
	public static bool mission3;
	public static bool mission4;
	public static bool mission5;
	public static bool mission6;
	public static bool mission7;
	public static bool mission8;
	public static bool mission9;
	public static int mission;
	// Use this for initialization
	void Start()
	{
		// Reset on every Start. It becomes 1 only if at least one stage advances below.
		mission = 0;
		print(PlayerPrefs.GetInt("Magnet"));
		// Thresholds are checked but not consumed; only rewards change the counters. For example,
		// with coins 300, bottle 2 and Magnet 1, the stage becomes 1 and coins become 800. The
		// stage-2 check then sees 800 coins.
		if(PlayerPrefs.GetInt("coins") >= 250 && PlayerPrefs.GetInt("missioncompleted") == 0 &&PlayerPrefs.GetInt("bottle") >=2  && PlayerPrefs.GetInt("Magnet") >= 1)
		{
			PlayerPrefs.SetInt("missioncompleted", 1);

		mission =1;
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+500);
		}
		
		if(PlayerPrefs.GetInt("coins") >= 750 && PlayerPrefs.GetInt("missioncompleted") == 1 &&PlayerPrefs.GetInt("Magnet") >=4  && PlayerPrefs.GetInt("SkateBoard") >= 2)
		{
			PlayerPrefs.SetInt("missioncompleted", 2); 
				mission =1;
		// The stage-2 reward adds 2 to the bottle counter, which Totalbottles displays.
		PlayerPrefs.SetInt("bottle",PlayerPrefs.GetInt("bottle")+2);
	
		}
		if(PlayerPrefs.GetInt("coins") >= 1000 && PlayerPrefs.GetInt("missioncompleted") == 2 &&PlayerPrefs.GetInt("bottle") >=4  && PlayerPrefs.GetInt("SkateBoard") >= 12&& PlayerPrefs.GetInt("BuyStefani") == 1)
		{
			PlayerPrefs.SetInt("missioncompleted", 3);
				mission =1;
			// The stage-3 reward adds 3 keys, which TotalKeys displays.
			PlayerPrefs.SetInt("keys",PlayerPrefs.GetInt("keys")+3);
		
		}
		if(PlayerPrefs.GetInt("coins") >= 2500&& PlayerPrefs.GetInt("missioncompleted") == 3 &&PlayerPrefs.GetInt("bottle") >=6  && PlayerPrefs.GetInt("BuyJasper") == 1 && PlayerPrefs.GetInt("BuyCab2") == 1)
		{
			PlayerPrefs.SetInt("missioncompleted", 4);
			mission =1;
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+1000);
		
		}
		
			if(PlayerPrefs.GetInt("coins") >= 5000 && PlayerPrefs.GetInt("missioncompleted") == 4 &&PlayerPrefs.GetInt("bottle") >=10)
			{
				PlayerPrefs.SetInt("missioncompleted", 5);
				mission =1;
		PlayerPrefs.SetInt("bottle",PlayerPrefs.GetInt("bottle")+5);
		
			}
			// Stage 6 needs only coins of at least 10000, with no item or purchase requirement.
			if(PlayerPrefs.GetInt("coins") >= 10000 && PlayerPrefs.GetInt("missioncompleted") == 5)
			{
				PlayerPrefs.SetInt("missioncompleted", 6);
				mission =1;
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+5000);
		
			}
			if(PlayerPrefs.GetInt("coins") >= 50000 && PlayerPrefs.GetInt("missioncompleted") == 6 && PlayerPrefs.GetInt("BuyCab3") == 1)
			{
				PlayerPrefs.SetInt("missioncompleted", 7);
				mission =1;
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+10000);
	
			}
			if(PlayerPrefs.GetInt("coins") >= 1000000 && PlayerPrefs.GetInt("missioncompleted") == 7 && 
			PlayerPrefs.GetInt("BuyGoogle2") == 1)
			{
				PlayerPrefs.SetInt("missioncompleted", 8);
				mission =1;
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+20000);

		
			}
			if(PlayerPrefs.GetInt("coins") >= 5000000 && PlayerPrefs.GetInt("missioncompleted") == 8 &&PlayerPrefs.GetInt("bottle") >=50)
			{
				PlayerPrefs.SetInt("missioncompleted", 9);
				mission =1;
		PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")+25000);
		
			}
		// The index is the stage, 0 to 9, so MissionSets needs 10 entries. Other sets are not
		// deactivated here.
		MissionSets[PlayerPrefs.GetInt("missioncompleted")].SetActive(true);
	}
	// Update is called once per frame
	void Update()
	{
	}
}
