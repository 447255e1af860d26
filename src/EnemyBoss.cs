/*
 * Gives this enemy 400 health and 20 damage in Awake, before the base Start reads damage.
 */
using UnityEngine;

public class EnemyBoss : EnemyController
{
    private void Awake()
    {
        health = 400f;
        damage = 20f;
    }

}
