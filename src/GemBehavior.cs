/*
 * Collects a gem once: it hides the sprite, plays the child particles and a sound, adds one to
 * GameController.GEMS, then removes the object.
 */
using UnityEngine;

public class GemBehavior : MonoBehaviour {

	private ParticleSystem thisParticleSystem;
	private SpriteRenderer thisSpriteRenderer;
	private bool collided;

	private SoundsManager SM;

	void Start () 
	{
		// Needs a scene object tagged SoundsManager.
		SM = GameObject.FindGameObjectWithTag ("SoundsManager").GetComponent<SoundsManager> ();
		thisParticleSystem = gameObject.GetComponentInChildren<ParticleSystem> ();
		thisSpriteRenderer = gameObject.GetComponent<SpriteRenderer> ();
	}

	void Update ()
	{
		
	}

	public void ActivateParticles()
	{
		// Guards against repeat calls before destruction, so each gem counts once.
		if (!collided) 
		{
			collided = true;
			SM.PlayGemSound ();
			thisSpriteRenderer.enabled = false;
			thisParticleSystem.Play ();
			GameController.GEMS++;
			// The object, including its child particle system, is destroyed once the burst has played.
			Invoke ("DestroyGem", 1.0f);
		}
	}

	void DestroyGem()
	{
		Destroy (gameObject);
	}
}
