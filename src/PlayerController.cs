using UnityEngine;

/// <summary>
/// The bike (tagged "Player"). Its wheels count themselves grounded; a crash ends the round.
/// </summary>
public class PlayerController : MonoBehaviour
{

    public static int groundedWheels;
    public static bool isDead;

    public Rigidbody2D[] Bodies;				//The bike's body and its wheels

    public void SetKinematic(bool _isKinematic)
    {
        foreach (Rigidbody2D body in Bodies)
        {
            body.isKinematic = _isKinematic;
        }

        // A bike set moving again starts a new round alive.
        if (!_isKinematic)
        {
            isDead = false;
        }
    }

    public void Die()
    {
        isDead = true;
        SetKinematic(true);
        GameController.Instance.SetGameOver();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Gem")
        {
            other.GetComponent<GemBehavior>().ActivateParticles();
        }
    }
}
