/*
 * Holds the health, damage and data fields shared by the player and enemy controllers.
 */
using UnityEngine;

public abstract class Entity : MonoBehaviour
{
    [SerializeField] private protected EntityData entityData;
    [SerializeField] public float health;
    [SerializeField] protected float damage;
	
	protected void DestroyEntity ()
	{
		
	}
}
