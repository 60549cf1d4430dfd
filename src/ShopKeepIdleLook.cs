using UnityEngine;

public class ShopKeepIdleLook : MonoBehaviour
{
	public Animator ShopKeepAnimator;
    // Start is called before the first frame update
    void Start()
    {
		ShopKeepAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void PurchaseAnim()
	{
		ShopKeepAnimator.SetTrigger("Purchase");
	}

	public void AngryAnim()
	{
		ShopKeepAnimator.SetTrigger("Angry");
	}
}
