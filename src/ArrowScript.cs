/*
 * Moves a fired arrow either toward a living target or along a simple ballistic path. LaunchTo
 * removes one arrow from the inventory, keeps the target only if it carries a SmartAI component,
 * and starts FollowTarget or FollowTargetSimple as a coroutine. FollowTarget homes in along an arc
 * and applies damage on arrival; FollowTargetSimple flies until a raycast hits something outside
 * the player's hierarchy. Both end by handing the object back to SmartPool.
 */
using System.Collections;
using GameItems;
using UnityEngine;

public class ArrowScript : MonoBehaviour
{
    [SerializeField]
    private TrailRenderer trailRenderer;

	[SerializeField]
	private Transform selfTrans;
	public Transform targetTrans;
	public float launchForce = 10;
	[SerializeField]
	[Range(0, 10)]
	private float h = 10;

	public float gravForce = 1.5f;

    private Vector3 startPos;
    private Vector3 virtPos;
    private Vector3 actPos;

    private float startDistance;
    private float curDistance;

    public EnvironmentObject eo;

	private IEnumerator followTarget;

    public void LaunchTo(EnvironmentObject eo = null, int startDamage = 0)
    {
        // Targets without SmartAI are dropped, so the arrow flies freely instead of homing.
        var animal = eo ? eo.GetComponent<AI.SmartAI>() : null;
        if (!animal) eo = null;

        // Adds -1 of the arrow item, consuming one arrow per launch.
        InventoryDB.inventoryDB.AddItem((int)AllItems.MakeshiftWoodenArrows, -1, true);

        this.eo = eo;
        if (eo) targetTrans = eo.transform;
        followTarget = !eo ? FollowTargetSimple() : FollowTarget(startDamage);
        StartCoroutine(followTarget);
    }

    private IEnumerator FollowTarget(int startDamage)
    {
        trailRenderer.enabled = true;
		startPos = selfTrans.position;
        virtPos = startPos;
        curDistance = float.PositiveInfinity;

        // The loop ends once the straight-line point is within 1 unit of the target; the target
        // position is re-read every frame so a moving target is followed.
        while (curDistance > 1)
        {
            startDistance = Vector3.Distance(startPos, targetTrans.position);
            virtPos = Vector3.MoveTowards(virtPos, targetTrans.position, Time.deltaTime * launchForce);
            curDistance = Vector3.Distance(virtPos, targetTrans.position);
            // The height offset follows a half sine over the fraction travelled: 0 at the start, h
            // halfway, 0 on arrival; e.g. h 10 with 25 of 50 units left gives 10·sin(π/2) = 10.
            actPos = virtPos + Vector3.up * h * Mathf.Sin(Mathf.PI * ( 1 - (curDistance / startDistance)));
            // The extra 90° about X turns the arrow's local up, which FollowTargetSimple also uses
            // as its flight direction, onto the path.
            selfTrans.rotation = Quaternion.LookRotation(actPos - selfTrans.position) * Quaternion.Euler(90, 0, 0);
            selfTrans.position = actPos;
            yield return null;
        }
        trailRenderer.enabled = false;
        // Damage is the arrow's balance value plus the startDamage passed to LaunchTo.
        var damage = BalanceManager.GetItemData(AllItems.MakeshiftWoodenArrows).damageScores;
       
        // A null collider means a DamageAplier target skips per-collider scaling and takes the
        // full amount.
        eo.GetDamage(damage + startDamage, DamageType.Animal, PlayerStats.instance.transform, Vector3.zero, null);

        if (Interface_TargetInfo.instance != null)
        {
            Interface_TargetInfo.instance.SetInto(eo.Health.Percents, eo.objectType.ToString());
            
        }

        // Parenting to the target keeps the arrow stuck in it until the pool despawns it.
        selfTrans.parent = targetTrans;
        Debug.Log(targetTrans.name);

        SmartPool.Instance.Despawn(gameObject, 1);
        StopCoroutine(followTarget);
        followTarget = null;
    }

    private Vector3 newPos;
    private float speed;
    private Ray ray;
    private RaycastHit hit;

    private IEnumerator FollowTargetSimple()
    {
        trailRenderer.enabled = true;

        while (true)
        {
            yield return null;
			
            // Each frame moves launchForce along local up plus a fixed gravForce downward, scaled
            // by frame time; because the arrow then turns to face its new heading, the downward
            // part bends the path over time.
            newPos = selfTrans.position + (selfTrans.up * launchForce + Vector3.down * gravForce) * Time.deltaTime;
            // The length of this step doubles as the ray length, so the cast covers exactly the
            // distance about to be travelled.
            speed = Vector3.Distance(newPos,selfTrans.position);
            ray = new Ray(selfTrans.position, newPos - selfTrans.position);

            // Casts along this frame's travel, from the position to the new one, ignoring triggers
            // and anything under the player's root object.
            if (Physics.Raycast(ray, out hit, speed,-1,QueryTriggerInteraction.Ignore) && hit.transform.root != GameObject.FindGameObjectWithTag("Player").transform.root)
            {
                // Disabling the component does not stop the coroutine; the break is what leaves
                // the loop so the trail turns off and the despawn follows.
                enabled = false;
                break;
            }
            
			selfTrans.LookAt(newPos);
            selfTrans.rotation *= Quaternion.Euler(90, 0, 0);
            selfTrans.position = newPos;
        }
        
        trailRenderer.enabled = false;
        SmartPool.Instance.Despawn(gameObject, 3);
    }
}
