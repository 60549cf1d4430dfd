/*
 * Shows the player's chosen costume and hat on the clickable character. It forwards the character
 * click and every purchase button to the shared Persistance object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ClickDude : MonoBehaviour
{
	public GameObject Persistance;
	public Persistance PersistanceScript;

	public GameObject Dude;
	public Image DudeImage;

    public Sprite[] Costumes;

    public Image HatImage;

    public Sprite[] Hats;
	// Start is called before the first frame update
	void Start()
	{
		Persistance = GameObject.Find("Persistance");
		PersistanceScript = Persistance.GetComponent<Persistance>();
		DudeImage = Dude.GetComponent<Image>();
		// The selected indices go straight into Costumes and Hats, so each must be below its
		// array's length.
		DudeImage.sprite = Costumes[PersistanceScript.CurrentCostumeSelected];

        HatImage.sprite = Hats[PersistanceScript.CurrentHatSelected];
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void YouClickedTheDude()
	{
		// All click logic and cash changes happen inside Persistance.OnClick.
		PersistanceScript.OnClick();

	}

	public void PurchaseMultiplier()
	{
		PersistanceScript.UpgradeMultiplier();
	}

	public void PurchaseDwarves()
	{
		PersistanceScript.UpgradeDwarves();
	}

	public void PurchaseCostumeShop()
	{
		PersistanceScript.PurchaseCostumeShop();
	}

    public void PurchaseHatShop()
    {
        PersistanceScript.PurchaseHatShop();
    }
}
