/*
 * Scales incoming damage by the body part that was hit. DamageAplier keeps one DamageGetter per
 * HumanoidParts value, each listing colliders and a multiplier, and GetDamage looks up the hit
 * collider before passing the scaled amount to the base EnvironmentObject handling. The
 * context-menu initializer rebuilds that array with one entry per enum value, discarding any
 * colliders assigned before.
 */
using GameItems;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class DamageGetter
{
    public string name;
    public HumanoidParts parts;

    public DamageGetter(HumanoidParts parts)
    {
        Parts = parts;
    }

    public HumanoidParts Parts
    {
        get
        {
            return parts;
        }

        // Setting the part also refreshes name, which the inspector shows as the array element's
        // label.
        set
        {
            parts = value;
            name = value.ToString();
        }
    }

    [SerializeField]
    public Collider[] colliders;

    [SerializeField]
    public float multiply = 1;
}

public class DamageAplier : EnvironmentObject
{
    [SerializeField]
    DamageGetter[] damageColliders;

    [ContextMenu("Initialize Damage Colliders")]
    void InitializeDamageColliders()
    {
        string[] names = System.Enum.GetNames(typeof(HumanoidParts));

        var parts = System.Enum.GetValues(typeof(HumanoidParts)).Cast<HumanoidParts>().ToArray();
        damageColliders = new DamageGetter[names.Length];
        Debug.Log(parts.Length);
        Debug.Log(damageColliders.Length);
        for(int i = 0;i < damageColliders.Length;i++)
        {
            damageColliders[i] = new DamageGetter(parts[i]);
        }
    }

    public float RecalculateDamageOnCollider(float damage, Collider collider)
    {
        // Linear search over every part's colliders where the first match wins; e.g. damage 20 on
        // a part with multiply 1.5 returns 30.
        for (int i = 0; i < damageColliders.Length; i++)
            for (int j = 0; j < damageColliders[i].colliders.Length; j++)
                if (damageColliders[i].colliders[j] == collider)
                {
                    Debug.Log(collider.name + " Found");
                    return damage * damageColliders[i].multiply;
                }
        Debug.Log(collider + " Collider not found");
        // A collider listed under no part returns 0, so such a hit deals no damage.
        return 0;
    }

    public override void GetDamage(float damage, DamageType damageType, Transform sender, Vector3 hitPoint, Collider hitCollider)
    {
        // Rescaling happens only when a collider is supplied; a null collider passes the raw
        // damage through.
        if (hitCollider != null) damage = RecalculateDamageOnCollider(damage, hitCollider);

        base.GetDamage(damage, damageType, sender, hitPoint, hitCollider);
    }

}
