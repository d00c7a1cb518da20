/*
 * Checks what the player sees: the bag mark after a pickup, the crosshair's colour, screen
 * position and attack ray, the bow's blend shape driven by the animator, an animator bool switch,
 * and the wet-lens drying effect. Screen positions assume the default 1000 by 600 screen, whose
 * centre is (500, 300). Textures and cutout values are read back from the lens material.
 */
using GameItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using States = CrossHairIndicator.CrossHairStates;

public class ViewTests : SceneTest
{
    [Fact]
    public void BagMark_ShowsOnPickup_AndOnlyTheInventoryTabHidesIt()
    {
        Host.Frame();

        // The mark survives switching to another panel and is hidden only by the inventory tab.
        InteractionController.instance.Pickup(new DB_Core { id = 7 });
        Assert.True(DemoScene.mark.activeSelf);
        Assert.Equal(1, Count(7));
        InterfaceController.Instance.SetActiveInterfacePanel(DemoScene.banner);
        Assert.True(DemoScene.mark.activeSelf);
        InterfaceController.Instance.SetActiveInterfacePanel(DemoScene.inventoryTab);
        Assert.False(DemoScene.mark.activeSelf);
    }

    [Fact]
    public void CrossHair_TakesTheColourOfTheHighestStateStillSet()
    {
        var crossHair = CrossHairIndicator.Instance;
        var image = DemoScene.crossHair.GetComponent<Image>();

        // Aiming gives yellow and attack gives red. With CanAttack still set, clearing CanAim
        // keeps red, and with nothing set the colour is white and the state is Empty.
        crossHair.AddState(States.CanAim);
        Assert.Equal(new Color(1, 1, 0), image.color);
        crossHair.AddState(States.CanAttack);
        crossHair.AddState(States.CanAim, false);
        Assert.Equal(new Color(1, 0, 0), image.color);
        crossHair.AddState(States.CanAttack, false);
        Assert.Equal(new Color(1, 1, 1), image.color);
        Assert.Equal(States.Empty, crossHair.state);
    }

    [Fact]
    public void CrossHair_FollowsTheTargetWithinTheMiddleOfTheScreen_AndAimsThroughIt()
    {
        var crossHair = CrossHairIndicator.Instance;
        Transform root = DemoScene.crossHair.transform;
        Vector3 eye = DemoScene.camera.transform.position;

        // The target lies far to the right of the line of sight, and x is expected at 800, 300
        // pixels right of centre, so the position is held inside a middle band. The y value only
        // needs to stay between 300 and 480.
        crossHair.UpdateTarget(eye + new Vector3(100, 1, 10));
        Assert.Equal(800, root.position.x, 3);
        Assert.True(root.position.y > 300 && root.position.y < 480);
        Ray ray = crossHair.attackRay;
        Assert.Equal(eye.y, ray.origin.y, 3);
        // A point one unit along the ray projects back to x 800, so the ray runs from the eye
        // through the crosshair.
        Assert.Equal(800, SettingsController.Instance.FPCamera.WorldToScreenPoint(ray.origin + ray.direction).x, 2);

        crossHair.Clear();
        Assert.Equal(new Vector3(500, 300, 0), root.position);
        Assert.Equal(0, crossHair.attackRay.direction.x, 3);
    }

    [Fact]
    public void BowBlendShape_FollowsTheAnimatorsItemBlend()
    {
        var mesh = DemoScene.bow.GetComponent<SkinnedMeshRenderer>();
        // The weight is expected to be ItemBlend times 100 times the max percent: 0.5 gives 50
        // with the default max, and a max of 0.5 halves it to 25.
        DemoScene.player.GetComponent<Animator>().SetFloat("ItemBlend", 0.5f);

        Host.Frame();
        Assert.Equal(50, mesh.GetBlendShapeWeight(0));
        DemoScene.bow.GetComponent<Animations.BlendShapes.BowBlendShapeDrive>().Set("_blendMaxPercent", 0.5f);
        Host.Frame();
        Assert.Equal(25, mesh.GetBlendShapeWeight(0));
    }

    [Fact]
    public void AnimatorSwitch_SetsItsBoolParameter()
    {
        var animator = DemoScene.player.GetComponent<Animator>();
        var script = DemoScene.player.AddComponent<AnimatorControllerScript>().Set("anim", animator).Set("fieldName", "Aiming");

        script.SetValue(true);

        Assert.True(animator.GetBool("Aiming"));
    }

    [Fact]
    public void WetLens_PlaysTheSprayFramesFadesAndHides_OnePassAtATime()
    {
        var lens = DemoScene.lens.GetComponent<AquaLens>();
        var material = (Material)lens.Get("airLensMaterial");
        var render = DemoScene.lens.GetComponent<Renderer>();

        DemoScene.lens.SendMessage("StartDrying");
        Assert.True(render.enabled);
        Assert.Equal(1, material.GetFloat("_Cutout"));
        DemoScene.Play(1);
        // After one second, the sixth frame (index 5) of both frame arrays is on the material.
        Assert.Same(lens.sprayFrames[5], material.GetTexture("_Normal"));
        Assert.Same(lens.sprayFramesCutout[5], material.GetTexture("_CutoutReferenceTexture"));
        // A second StartDrying mid-pass is not expected to start over: the fade one second later
        // and the hide 0.8 s after that both follow a single pass.
        DemoScene.lens.SendMessage("StartDrying");
        DemoScene.Play(1);
        Assert.InRange(material.GetFloat("_Cutout"), 0.05f, 0.95f);
        Assert.True(render.enabled);
        DemoScene.Play(0.8f);
        Assert.False(render.enabled);
        Assert.True(material.GetFloat("_Cutout") < 0);
    }
}
