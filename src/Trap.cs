/*
 * Damages any EnvironmentObject that enters its trigger, looking on the collider first and then on
 * its parents. The damage is cast to int before GetDamage, so a fraction is dropped, e.g. 5.9
 * becomes 5; the type is Null and no sender, hit point or collider is passed.
 */
using System;
using UnityEngine;

public class Trap : MonoBehaviour
{
    enum TrapTypes
    {
        trap,thorns,snare
    }
    [SerializeField]
    private bool isActive;
    [SerializeField]
    private TrapTypes _trapType;
    [SerializeField]
    private float _actionRange = 5;

    [SerializeField]
    private float damage = 5;
    [SerializeField]
    private float deltaSpeed = 5;
    [SerializeField]
    private float restTime = 60;

    private void OnTriggerEnter(Collider _collider)
    {
        var obj = _collider.GetComponent<EnvironmentObject>();
        if (obj == null) obj = _collider.GetComponentInParent<EnvironmentObject>();
        if (obj == null)
        {
            return;
        }

        DoAction(obj);
    }

    private void DoAction(EnvironmentObject eobj)
    {
        eobj.GetDamage((int)damage, GameItems.DamageType.Null, null, new Vector3(), null);

        switch (_trapType)
        {
            case TrapTypes.trap:
                break;
            case TrapTypes.thorns:
                break;
            case TrapTypes.snare:
                break;
            default:
                // A value outside the three declared types throws here, after the damage has
                // already been applied.
                throw new ArgumentOutOfRangeException();
        }

    }
    
}
