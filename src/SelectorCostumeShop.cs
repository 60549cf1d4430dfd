/*
 * Drives one buyable costume button. Start finds the shared "Persistance" object, and Update
 * relabels the button every frame as Equipped, Equip or its price. OnClick equips a costume that
 * is already unlocked. Otherwise it buys the costume if there is enough cash, sets its unlock flag
 * and saves through Persistance at once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SelectorCostumeShop : MonoBehaviour
{
    public GameObject Persistance;
    public Persistance PersistanceScript;
    /// <summary>
    /// Index into CostumesUnlocked, so it must be below that array's length.
    /// </summary>
    public int ThisCostumeID;
    public TMP_Text CostumeButtonText;
    public string CostumeName;
    public double CostumeCost;
    // Start is called before the first frame update
    void Start()
    {
        Persistance = GameObject.Find("Persistance");
        PersistanceScript = Persistance.GetComponent<Persistance>();
    }

    // Update is called once per frame
    void Update()
    {
        // Checked before the unlock flag, so the selected costume always reads "Equipped".
        if (ThisCostumeID == PersistanceScript.CurrentCostumeSelected)
        {
            CostumeButtonText.text = CostumeName + ": Equipped";
        }
        else if (PersistanceScript.CostumesUnlocked[ThisCostumeID] == true)
        {
            CostumeButtonText.text = CostumeName + ": Equip";
        }
        else 
        {
            // CostumeCost.ToString() uses the current culture's number format.
            CostumeButtonText.text = CostumeName + ": $" + CostumeCost.ToString();
        }
    }

    public void OnClick()
    {
        // An unlocked costume is equipped, and no cash changes hands.
        if(PersistanceScript.CostumesUnlocked[ThisCostumeID] == true)
        {
            CostumeButtonText.text = CostumeName + ":Equipped";
            PersistanceScript.CurrentCostumeSelected = ThisCostumeID;
        }
        else if (PersistanceScript.Cash >= CostumeCost)
        {
            PersistanceScript.Cash = PersistanceScript.Cash - CostumeCost;
            // Buying does not equip, so a second click is needed to wear the costume.
            CostumeButtonText.text = CostumeName + ": Equip";
            PersistanceScript.CostumesUnlocked[ThisCostumeID] = true;
            // Saves right away so the purchase survives even if the game closes before the next
            // periodic save.
            PersistanceScript.SaveData(PersistanceScript.Cash, PersistanceScript.Multiplier, PersistanceScript.Dwarves, PersistanceScript.MultiplierCost, PersistanceScript.DwarfCost, PersistanceScript.CostumeShopUnlocked, PersistanceScript.FirstTimeUnlockCostumeShop, PersistanceScript.CostumesUnlocked, PersistanceScript.HatShopUnlocked, PersistanceScript.HatsUnlocked, PersistanceScript.FirstTimeUnlockHatShop);
        }
    }
}
