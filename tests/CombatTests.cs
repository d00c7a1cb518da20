/*
 * Exercises combat in the demo scene: arrows launched by ArrowScript, damage taken through
 * DamageAplier and its body-part colliders, and a trap's trigger. Free-flight cases add boxes with
 * Box, which the raycast treats as axis-aligned boxes centred on their position. Each case runs
 * time with DemoScene.Play. It then checks where the arrow ended, whether it went back to
 * SmartPool, and the animal's health in percent. Every test starts from a rebuilt scene, so the
 * percentages count down from the same starting health.
 */
using GameItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : SceneTest
{
    private static DamageAplier Wolf => DemoScene.animal.GetComponent<DamageAplier>();

    /// <summary>
    /// The collider's center is left at zero, so it spans size around position. A parent, if given,
    /// is set before the position.
    /// </summary>
    private static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    [Fact]
    public void HomingArrow_FliesToTheAnimal_DamagesIt_SticksAndIsDespawned()
    {
        Host.Frame();
        var arrow = DemoScene.arrow.GetComponent<ArrowScript>();

        // After one second the arrow is expected above y 5, so it must rise before it reaches the
        // animal within the next two seconds.
        arrow.LaunchTo(Wolf, 5);
        DemoScene.Play(1);
        Assert.True(DemoScene.arrow.transform.position.y > 5);
        DemoScene.Play(2);

        // One arrow is taken from a count that starts at 0 in the fresh InventoryDB, which leaves
        // -1.
        Assert.Equal(-1, Count(AllItems.MakeshiftWoodenArrows));
        Assert.Equal(80, Wolf.Health.Percents);
        Assert.Equal("80%", ((Text)Interface_TargetInfo.instance.Get("healthText")).text);
        Assert.Equal("Animal", ((Text)Interface_TargetInfo.instance.Get("nameText")).text);
        // Parented to the animal, the arrow sticks to it, and one second later it should be
        // inactive and back in the pool.
        Assert.Same(DemoScene.animal.transform, DemoScene.arrow.transform.parent);
        DemoScene.Play(1);
        Assert.False(DemoScene.arrow.activeSelf);
        Assert.Contains(DemoScene.arrow, SmartPool.Instance.pooled);
    }

    [Fact]
    public void FreeArrow_PassesThePlayerAndTriggers_StopsAtAWall_AndIsDespawned()
    {
        // Boxes lie along the arrow's path in z: one under the player at 1.3, a trigger at 1.6, a
        // wall with its near face at 2.1, and the tree target at 4. The arrow must pass the first
        // two and stop at the wall, leaving the tree at full health.
        Box("PlayerHand", new Vector3(0, 1.5f, 1.3f), Vector3.one * 0.2f, DemoScene.player.transform);
        Box("Trigger", new Vector3(0, 1.5f, 1.6f), Vector3.one * 0.2f).GetComponent<Collider>().isTrigger = true;
        Box("Wall", new Vector3(0, 1.5f, 2.2f), new Vector3(4, 4, 0.2f));
        var tree = Box("Tree", new Vector3(0, 1.5f, 4), Vector3.one).AddComponent<EnvironmentObject>();
        Host.Frame();

        DemoScene.arrow.GetComponent<ArrowScript>().LaunchTo(tree);
        DemoScene.Play(1);

        Assert.InRange(DemoScene.arrow.transform.position.z, 1.8f, 2.1f);
        Assert.Equal(100, tree.Health.Percents);
        DemoScene.Play(3);
        Assert.False(DemoScene.arrow.activeSelf);
    }

    [Fact]
    public void FreeArrow_StopsAtAThinFloorItGlidesDownTo()
    {
        // The floor is 0.01 thick and centred at 1.425, so its top face is at 1.43, the height the
        // arrow must stay above.
        Box("Floor", new Vector3(0, 1.425f, 2), new Vector3(4, 0.01f, 4));
        Host.Frame();

        DemoScene.arrow.GetComponent<ArrowScript>().LaunchTo();
        DemoScene.Play(1);

        Assert.True(DemoScene.arrow.transform.position.y > 1.43f);
    }

    [Fact]
    public void BodyPartDamage_IsScaledByThePartOfTheCollider()
    {
        // From full health, 10 damage removes 20 percent through the head, 5 through the leg, none
        // through the trap's collider and 10 with no collider. The 1000 hit shows that health
        // stops at 0.
        Wolf.GetDamage(10, DamageType.Animal, null, Vector3.zero, DemoScene.animalHead.GetComponent<Collider>());
        Assert.Equal(80, Wolf.Health.Percents);
        Wolf.GetDamage(10, DamageType.Animal, null, Vector3.zero, DemoScene.animalLeg.GetComponent<Collider>());
        Assert.Equal(75, Wolf.Health.Percents);
        Wolf.GetDamage(10, DamageType.Animal, null, Vector3.zero, DemoScene.trap.GetComponent<Collider>());
        Assert.Equal(75, Wolf.Health.Percents);
        Wolf.GetDamage(10, DamageType.Animal, null, Vector3.zero, null);
        Assert.Equal(65, Wolf.Health.Percents);
        Wolf.GetDamage(1000, DamageType.Animal, null, Vector3.zero, null);
        Assert.Equal(0, Wolf.Health.Percents);
    }

    [Fact]
    public void InitializeDamageColliders_MakesOneEntryPerBodyPart()
    {
        DemoScene.animal.SendMessage("Initialize Damage Colliders");

        var entries = (DamageGetter[])Wolf.Get("damageColliders");
        // Expects one entry per HumanoidParts name, in enum order.
        Assert.Equal(System.Enum.GetNames(typeof(HumanoidParts)), System.Array.ConvertAll(entries, e => e.name));
    }

    [Fact]
    public void Trap_DamagesAnEnvironmentObjectEntering_AndIgnoresOtherColliders()
    {
        DemoScene.trap.SendMessage("OnTriggerEnter", DemoScene.animalLeg.GetComponent<Collider>());
        Assert.Equal(88, Wolf.Health.Percents);

        // A plain box with only a collider leaves health at 88.
        DemoScene.trap.SendMessage("OnTriggerEnter", Box("Rock", Vector3.zero, Vector3.one).GetComponent<Collider>());
        Assert.Equal(88, Wolf.Health.Percents);
    }
}
