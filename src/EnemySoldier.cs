/*
 * Gives this enemy 200 health and 30 damage in Awake, before the base Start reads damage.
 */
using UnityEngine;

public class EnemySoldier : EnemyController
{
    private void Awake()
    {
        health = 200f;
        damage = 30f;
    }
}
