/*
 * Button handler that saves the current state by handing the fields of Persistance back to its own
 * SaveData method.
 */
using UnityEngine;

public class SaveGameManually : MonoBehaviour
{
	public GameObject PersistanceObject;
	public Persistance PersistanceScript;
    // Start is called before the first frame update
    void Start()
    {
		    PersistanceObject = GameObject.Find("Persistance");
			PersistanceScript = PersistanceObject.GetComponent<Persistance>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void SaveDataClick()
	{
		  // The arguments are positional, so their order must match SaveData's parameters. The
		  // current costume and hat selections are not among them.
		  PersistanceScript.SaveData(PersistanceScript.Cash, PersistanceScript.Multiplier,PersistanceScript.Dwarves,
		        PersistanceScript.MultiplierCost, PersistanceScript.DwarfCost, PersistanceScript.CostumeShopUnlocked, PersistanceScript.FirstTimeUnlockCostumeShop,
		         PersistanceScript.CostumesUnlocked, PersistanceScript.HatShopUnlocked, PersistanceScript.HatsUnlocked, PersistanceScript.FirstTimeUnlockHatShop);
    }
}
