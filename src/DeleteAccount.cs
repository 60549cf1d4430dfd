/*
 * Resets a player's progress. DeleteData removes each saved Cloud Save key, while a coroutine
 * restores starting values in Persistance, shows a status text, waits one second and loads scene
 * 0. The local reset does not wait for the remote deletes, which continue alongside it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using Unity.Services.CloudSave;

public class DeleteAccount : MonoBehaviour
{
	public TMP_Text buttondeletedatatext;

	public GameObject PersistanceObject;
	public Persistance PersistanceScript;

    /// <summary>
    /// Each delete is awaited before the next, so an exception stops the remaining keys from being
    /// removed.
    /// </summary>
    public async void DeleteData()
    {
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataCash64bit");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataMultiplier");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataDwarves");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataMultiplierCost");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataDwarfCost");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataCostumeShopUnlocked");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataFirstTimeUnlockCS");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataCostumesUnlocked");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataHatsUnlocked");
        await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataHatShopUnlocked");
        await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataFirstTimeUnlockHS");
    }

    void Start()
    {
		PersistanceObject = GameObject.Find("Persistance");
		PersistanceScript = PersistanceObject.GetComponent<Persistance>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void StartDeleteDataCoroutine()
	{
		// The string form of StartCoroutine finds the method by name, so this string must match
		// DeleteDataClick.
		StartCoroutine("DeleteDataClick");
	}
	IEnumerator DeleteDataClick()
	{
		// An async void call returns at its first await; the remaining deletes run while the reset
		// below proceeds.
		DeleteData();
		PersistanceScript.Cash = 0;
		PersistanceScript.Multiplier = 1;
		PersistanceScript.Dwarves = 0;
		// Starting values: multiplier 1, dwarves cost 10 and multipliers cost 15.
		PersistanceScript.DwarfCost = 10;
		PersistanceScript.MultiplierCost = 15;
		PersistanceScript.CurrentCostumeSelected = 0;
		PersistanceScript.CostumeShopUnlocked = false;
		PersistanceScript.FirstTimeUnlockCostumeShop = true;
		// Costume 0 stays unlocked and selected. Writing up to index 21 requires CostumesUnlocked
		// to hold at least 22 entries.
		PersistanceScript.CostumesUnlocked[0] = true;
		PersistanceScript.CostumesUnlocked[1] = false;
		PersistanceScript.CostumesUnlocked[2] = false;
		PersistanceScript.CostumesUnlocked[3] = false;
		PersistanceScript.CostumesUnlocked[4] = false;
		PersistanceScript.CostumesUnlocked[5] = false;
		PersistanceScript.CostumesUnlocked[6] = false;
		PersistanceScript.CostumesUnlocked[7] = false;
		PersistanceScript.CostumesUnlocked[8] = false;
		PersistanceScript.CostumesUnlocked[9] = false;
		PersistanceScript.CostumesUnlocked[10] = false;
		PersistanceScript.CostumesUnlocked[11] = false;
		PersistanceScript.CostumesUnlocked[12] = false;
		PersistanceScript.CostumesUnlocked[13] = false;
		PersistanceScript.CostumesUnlocked[14] = false;
		PersistanceScript.CostumesUnlocked[15] = false;
		PersistanceScript.CostumesUnlocked[16] = false;
		PersistanceScript.CostumesUnlocked[17] = false;
		PersistanceScript.CostumesUnlocked[18] = false;
		PersistanceScript.CostumesUnlocked[19] = false;
        PersistanceScript.CostumesUnlocked[20] = false;
        PersistanceScript.CostumesUnlocked[21] = false;
        // HatsUnlocked likewise needs at least 6 entries, with hat 0 kept as the default.
        PersistanceScript.HatsUnlocked[0] = true;
        PersistanceScript.HatsUnlocked[1] = false;
        PersistanceScript.HatsUnlocked[2] = false;
        PersistanceScript.HatsUnlocked[3] = false;
        PersistanceScript.HatsUnlocked[4] = false;
        PersistanceScript.HatsUnlocked[5] = false;
        PersistanceScript.CurrentHatSelected = 0;
        PersistanceScript.HatShopUnlocked = false;
        PersistanceScript.FirstTimeUnlockHatShop = true;
		buttondeletedatatext.text = "Deleting...";
		// The scene change comes one second after the text update, without checking whether the
		// deletes have finished.
		yield return new WaitForSeconds(1);
		
		
		SceneManager.LoadScene(0);
	}
}
