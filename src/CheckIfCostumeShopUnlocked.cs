/*
 * Sets the visibility of the shop buttons at Start from the unlock flags in Persistance. With shop
 * false the buttons act as entrances, shown once their shop is unlocked. With shop true they act
 * as purchase buttons, shown only while the shop is still locked. The click handlers hide a
 * purchase button once cash covers its price.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CheckIfCostumeShopUnlocked : MonoBehaviour
{
	public GameObject Persistance;
    public Persistance persistanceScript;

	public GameObject CostumeShopButton;

    public GameObject HatShopButton;

    public bool shop;
    

    public Animator FirstTimeUnlockAnim;
    // Start is called before the first frame update
    void Start()
    {
		Persistance = GameObject.Find("Persistance");
		persistanceScript = Persistance.GetComponent<Persistance>();

        // Both unlock triggers use this Animator, so it must sit on the same GameObject.
        FirstTimeUnlockAnim = GetComponent<Animator>();

        if (!shop)
        {
		    if (persistanceScript.CostumeShopUnlocked)
		    {
                // The first-time flag is cleared before the trigger fires, so the unlock animation
                // plays only once until something sets the flag again.
                if (persistanceScript.FirstTimeUnlockCostumeShop)
                {
                    persistanceScript.FirstTimeUnlockCostumeShop = false;
                    FirstTimeUnlockAnim.SetTrigger("FirstTimeUnlock");
                }
		    	CostumeShopButton.SetActive(true);
		    }
		    else
		    {
		    	CostumeShopButton.SetActive(false);
		    }

            if (persistanceScript.HatShopUnlocked)
            {
                if (persistanceScript.FirstTimeUnlockHatShop)
                {
                    persistanceScript.FirstTimeUnlockHatShop = false;
                    FirstTimeUnlockAnim.SetTrigger("FirstTimeHatUnlock");
                }
		    	HatShopButton.SetActive(true);
		    }
		    else
		    {
		    	HatShopButton.SetActive(false);
		    }
        }
        else if (shop)
        {
		    if (persistanceScript.CostumeShopUnlocked)
		    {
		    	CostumeShopButton.SetActive(false);
		    }
		    else
		    {
		    	CostumeShopButton.SetActive(true);
		    }

            if (persistanceScript.HatShopUnlocked)
            {
		    	HatShopButton.SetActive(false);
		    }
		    else
		    {
		    	HatShopButton.SetActive(true);
		    }
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClickCostumeShop()
    {
        // This only hides the button; no cash is spent here. For example, 4999 leaves it visible
        // and 5000 hides it.
        if (persistanceScript.Cash >= 5000)
        {
            CostumeShopButton.SetActive(false);
        }
    }

    public void OnClickHatShop()
    {
        // The hat shop threshold of 10000 is checked the same way.
        if (persistanceScript.Cash >= 10000)
        {
            HatShopButton.SetActive(false);
        }
    }
}
