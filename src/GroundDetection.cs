using UnityEngine;

public class GroundDetection : MonoBehaviour {

	/// <summary>
	/// Each wheel adds at most 1 to PlayerController.groundedWheels. The flag keeps repeated
	/// Enter/Stay calls from counting twice.
	/// </summary>
	private bool alreadyGrounded;				//Flags to check if we are already touching a road tag and if the car is already dead or not
	private bool isDead;

	void Start () 
	{
		alreadyGrounded = false;	
	}

	void Update () 
	{
		
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.transform.tag == "Road" && !alreadyGrounded) 					//If we reach a road tag we are going to increase the number of grounded wheels
		{																			//and change the flag alreadyGrounded
			PlayerController.groundedWheels++;
			alreadyGrounded = true;
		}
		else if (collision.transform.tag == "Enemy" && !PlayerController.isDead && GameController.gameState == GameController.GameState.GAME)						//If we reach an enemy tag we are going to destroy the player
		{
			Debug.Log ("Dead");
			gameObject.GetComponentInParent<PlayerController> ().Die ();
		}
	}


	/// <summary>
	/// Catches road contact that began before alreadyGrounded was cleared, so the count recovers.
	/// </summary>
	private void OnCollisionStay2D(Collision2D collision)
	{
		if (collision.transform.tag == "Road" && !alreadyGrounded) 
		{
			PlayerController.groundedWheels++;
			alreadyGrounded = true;
		}
	}

	private void OnCollisionExit2D(Collision2D collision)
	{
		// Decrements only if this wheel had counted itself, which keeps groundedWheels from going
		// below its true value.
		if (collision.transform.tag == "Road" && alreadyGrounded) 					//If we left the road tag we are going to decrease the number of grounded wheels
		{																			//and change the flag alreadyGrounded
			PlayerController.groundedWheels--;
			alreadyGrounded = false;
		}
	}


}
