using UnityEngine;

public class ItemHandler : MonoBehaviour
{
	[HideInInspector]
	public bool bCollided;
	
	private Animator anim;
	
	private bool bPlayAnimOnce;
	
	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator>();
	}
	
	void Update ()
	{
		if (bCollided == true)
		{
			// Keeps the item upright after it has collided.
			transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}
		
		// Plays the destroy animation once per item while the character belches. Coins are
		// excluded. The state name is the object name plus "Destroy", so renaming the object
		// breaks it.
		if ((bPlayAnimOnce == false) && (MainCharAnim.bChopsBelch2 == true) && (gameObject.name != "Coin"))
		{
			bPlayAnimOnce = true;
			anim.Play(gameObject.name + "Destroy");
		}
		
		// Destry if out of screen. gravityScale stops when it collides, so we can't have that static
		if (gameObject.transform.position.y < -10.0f)
		{
			animCompletedDestroy();
		}
	}
	
	private void animCompletedDestroy()
	{
		// Destroys the parent, so each item must sit under a parent that holds the whole item.
		Destroy(gameObject.transform.parent.gameObject);
	}
}
