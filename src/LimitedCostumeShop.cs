/*
 * Drives one costume button whose costume can only be equipped, never bought, here. Start finds
 * the shared "Persistance" object, and then every frame Update rebuilds the label from its
 * selected costume and unlock flags. OnClick equips the costume only if its flag is already set,
 * and otherwise shows a refusal.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LimitedCostumeShop : MonoBehaviour
{
    public GameObject Persistance;
    public Persistance PersistanceScript;
    /// <summary>
    /// Index into PersistanceScript.CostumesUnlocked, so it must be below that array's length or
    /// Update throws every frame.
    /// </summary>
    public int ThisCostumeID;
    public TMP_Text CostumeButtonText;
    public string CostumeName;
    public string CostumeRequirement;
    // Start is called before the first frame update
    void Start()
    {
        Persistance = GameObject.Find("Persistance");
        PersistanceScript = Persistance.GetComponent<Persistance>();
    }

    // Update is called once per frame
    void Update()
    {
        // Equipped is checked first, so the selected costume shows "Equipped" whether or not its
        // unlock flag is set.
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
            // Locked costumes show the free-form requirement text instead of a price.
            CostumeButtonText.text = CostumeName + ": " + CostumeRequirement;
        }
    }

    public void OnClick()
    {
        // Update rewrites the label on the next frame, so the text set in either branch shows for
        // at most one frame.
        if (PersistanceScript.CostumesUnlocked[ThisCostumeID] == true)
        {
            CostumeButtonText.text = CostumeName + ":Equipped";
            PersistanceScript.CurrentCostumeSelected = ThisCostumeID;
        }
        else
        {
            CostumeButtonText.text = "Not Unlocked!";
        }
    }
}
