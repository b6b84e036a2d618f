/*
 * Subtracts damage; at zero or below, clamps health to 0 and destroys the object.
 */
using UnityEngine;

public class CharacterHealth : MonoBehaviour
{
    public int health = 3;

    public void TakeDamage(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            health = 0;
            Destroy(gameObject);
        }
    }
}
