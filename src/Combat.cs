/*
 * Subtracts damage from health and destroys the object once health reaches zero or less, but only
 * when destroyOnDeath is set.
 */
using UnityEngine;
public class Combat : MonoBehaviour {
	public static Combat coms;
	public const int maxHealth = 100;
	public bool destroyOnDeath;
	public int health = maxHealth;

	public void TakeDamage (int amount) {	
		health -= amount;		
		if (health <= 0 && destroyOnDeath) {
			Destroy (gameObject);
		}
	}
}
