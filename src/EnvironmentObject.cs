/*
 * Gives world objects a Health and a kind. GetDamage subtracts the damage from current health,
 * floored at zero, and ignores its other arguments. With max 100, a 30-point hit on full health
 * leaves Percents at 70.
 */
using System;
using GameItems;
using UnityEngine;

[Serializable]
public class Health
{
    public float current = 100;
    public float max = 100;

    public float Percents
    {
        get { return current / max * 100; }
    }
}

public enum EnvironmentObjectType
{
    Animal,
    Tree
}

/// <summary>
/// Anything in the world that can take damage.
/// </summary>
public class EnvironmentObject : MonoBehaviour, IInteractable
{
    public Health Health = new Health();
    public EnvironmentObjectType objectType;

    public virtual void GetDamage(float damage, DamageType damageType, Transform sender, Vector3 hitPoint, Collider hitCollider)
    {
        Health.current = Mathf.Max(Health.current - damage, 0);
    }
}
