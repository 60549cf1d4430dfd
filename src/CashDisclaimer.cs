/*
 * Gates entry to scene 2 behind a one-time cash reset notice whose seen flag lives in Cloud Save.
 * On start it loads the flag: if it is set, the game moves on, otherwise the two choice buttons
 * appear. Accepting deletes cash and unlock keys remotely, resets the matching Persistance fields,
 * then saves the flag. Claiming an earlier reset only reloads and rechecks the flag.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Unity.Services.CloudSave;
using Unity.Services.Core;
using System.Collections.Generic;
using Unity.Services.Authentication;
using System;

public class CashDisclaimer : MonoBehaviour
{
	public GameObject PersistanceObject;
	public Persistance PersistanceScript;

    /// <summary>
    /// Replacement unlock arrays. OkDelete assigns one of them by reference, depending on whether
    /// costume index 7 was unlocked.
    /// </summary>
    public bool[] ResetCostumeArray;

    public bool[] ResetCostumeArrayPlusLimiteds;

    public GameObject CashResetButton;

    public GameObject AlreadyResetButton;

    public TMP_Text DeniedText;
    // Start is called before the first frame update
    void Start()
    {
		PersistanceObject = GameObject.Find("Persistance");
		PersistanceScript = PersistanceObject.GetComponent<Persistance>();

        // Not awaited, so Start returns at once and the buttons or the scene change follow when
        // the load finishes.
        checkload();
    }

    async Task checkload()
    {
        await LoadData();
        if (PersistanceScript.CashResetDisclaimerSeen)
        {
            SceneManager.LoadScene(2);
        }
        else
        {
            CashResetButton.SetActive(true);
            AlreadyResetButton.SetActive(true);
        }
    }

    private async void Awake()
    {
        try
        {
            await UnityServices.InitializeAsync();
        }
        catch (Exception exception)
        {
            // An error occurred during services initialization.
            Debug.LogException(exception);
        }

    }

	public async Task SaveData(bool DisclaimerSeen)
    {
        Debug.Log("Saving Data Lol");
        var playerData = new Dictionary<string, object>{
        { "SaveDataCashResetDisclaimerSeen", DisclaimerSeen }
        };
        await CloudSaveService.Instance.Data.Player.SaveAsync(playerData);
    }

    public async Task LoadData()
    {
        var playerData = await CloudSaveService.Instance.Data.Player.LoadAsync(new HashSet<string> { "SaveDataCashResetDisclaimerSeen" });

        // A missing key leaves the Persistance flag as it was.
        if (playerData.TryGetValue("SaveDataCashResetDisclaimerSeen", out var SaveDataDisclaimerSeenItem))
        {
            PersistanceScript.CashResetDisclaimerSeen = SaveDataDisclaimerSeenItem.Value.GetAs<bool>();
        }
    }

	/// <summary>
	/// Void wrappers let UI button events start the async tasks; their results are not awaited.
	/// </summary>
	public void OkDeleteVoid()
    {
        OkDelete();
    }

    public void AlreadyDeletedVoid()
    {
        AlreadyDeleted();
    }

    public async Task OkDelete()
    {
		var playerData = await CloudSaveService.Instance.Data.Player.LoadAsync(new HashSet<string> { "SaveDataCashResetDisclaimerSeen", "SaveDataCash", "SaveDataDisclaimerSeen" });

        // Cash and the old disclaimer key are deleted only when the load returned them.
        if (playerData.TryGetValue("SaveDataCash", out var cash))
        {
			await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataCash");
		}

		if (playerData.TryGetValue("SaveDataDisclaimerSeen", out var DisclaimerSeen))
        {
			await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataDisclaimerSeen");
		}
        
		// These two deletes run whether or not the keys exist.
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataCostumesUnlocked");
		await CloudSaveService.Instance.Data.Player.DeleteAsync("SaveDataHatsUnlocked");
		
		PersistanceScript.CashResetDisclaimerSeen = true;
		PersistanceScript.Cash = 0;
		// Index 7 decides which reset array is used, so CostumesUnlocked must hold at least eight
		// entries.
		if (PersistanceScript.CostumesUnlocked[7])
		{
			PersistanceScript.CostumesUnlocked = ResetCostumeArrayPlusLimiteds;
		}
		else
		{
			PersistanceScript.CostumesUnlocked = ResetCostumeArray;
		}
		
		PersistanceScript.CashResetDisclaimerSeen = true;

		// The flag is saved before the scene change, so a later LoadData sees true and skips this
		// screen.
		await SaveData(PersistanceScript.CashResetDisclaimerSeen);

		SceneManager.LoadScene(2);
    }

    public async Task AlreadyDeleted()
    {
        await LoadData();
        // This succeeds only if true was stored earlier, for example by OkDelete.
        if (PersistanceScript.CashResetDisclaimerSeen)
        {
            SceneManager.LoadScene(2);

        }
        else
        {
            DeniedText.text = "Couldn't verify reset. Try again";
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
