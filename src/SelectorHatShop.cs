/*
 * Works like the costume selector but for hats. Update labels one hat button from
 * CurrentHatSelected and HatsUnlocked every frame. OnClick equips an unlocked hat, or buys a
 * locked one when Cash covers HatCost and then saves through Persistance straight away.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SelectorHatShop : MonoBehaviour
{
    public GameObject Persistance;
    public Persistance PersistanceScript;
    /// <summary>
    /// Index into HatsUnlocked; LoadData fills only slots 0 to 5, so IDs above 5 keep their
    /// Inspector value after loading.
    /// </summary>
    public int ThisHatID;
    public TMP_Text HatButtonText;
    public string HatName;
    public double HatCost;
    // Start is called before the first frame update
    void Start()
    {
        Persistance = GameObject.Find("Persistance");
        PersistanceScript = Persistance.GetComponent<Persistance>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked first, so the selected hat reads "Equipped" even if its unlock flag is false.
        if (ThisHatID == PersistanceScript.CurrentHatSelected)
        {
            HatButtonText.text = HatName + ": Equipped";
        }
        else if (PersistanceScript.HatsUnlocked[ThisHatID] == true)
        {
            HatButtonText.text = HatName + ": Equip";
        }
        else 
        {
            HatButtonText.text = HatName + ": $" + HatCost.ToString();
        }
    }

    public void OnClick()
    {
        // An unlocked hat is equipped for free; this path does not save.
        if(PersistanceScript.HatsUnlocked[ThisHatID] == true)
        {
            HatButtonText.text = HatName + ":Equipped";
            PersistanceScript.CurrentHatSelected = ThisHatID;
        }
        else if (PersistanceScript.Cash >= HatCost)
        {
            PersistanceScript.Cash = PersistanceScript.Cash - HatCost;
            // A purchase unlocks the hat but leaves the current hat on; a second click equips it.
            HatButtonText.text = HatName + ": Equip";
            PersistanceScript.HatsUnlocked[ThisHatID] = true;
            // Saves at once, so the spent cash and the unlock are stored together.
            PersistanceScript.SaveData(PersistanceScript.Cash, PersistanceScript.Multiplier, PersistanceScript.Dwarves, PersistanceScript.MultiplierCost, PersistanceScript.DwarfCost, PersistanceScript.CostumeShopUnlocked, PersistanceScript.FirstTimeUnlockCostumeShop, PersistanceScript.CostumesUnlocked, PersistanceScript.HatShopUnlocked, PersistanceScript.HatsUnlocked, PersistanceScript.FirstTimeUnlockHatShop);
        }
    }
}
