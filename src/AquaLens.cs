/*
 * Plays a wet-lens effect on a renderer: Dry turns the renderer on, steps the material's normal
 * and cutout textures through the spray frames, then fades the _Cutout value and hides the
 * renderer when done. StartDrying checks dryEnum so only one drying sequence runs at a time, and
 * Dry clears that field at its end so a later call can start again.
 */
using System.Collections;
using UnityEngine;

public class AquaLens : MonoBehaviour
{
    [SerializeField]
    private Material airLensMaterial;
    [SerializeField]
    private Renderer _render;

    [Header("Set how long the lens stays wet after diving up.")]
    public float wetTime = 1f; //How long the lens will stay fully wet after getting out of the water.
    [Space(5)]
    [Header("Set how long the lens needs to dry.")]
    public float dryingTime = 1.5f; //How long the lens takes to fully dry after the wetTime runs out.
    public float rundownSpeed = 72f;


    [Space(5)]
    public Texture2D[] sprayFrames;
    public Texture2D[] sprayFramesCutout;

    [SerializeField]
    private bool dry = false;
    private IEnumerator dryEnum;

    private int _sprayFrameIndex;

    public AquaLens(Material airLensMaterial)
    {
        this.airLensMaterial = airLensMaterial;
    }

    private void StartDrying()
    {
        if (dryEnum != null) return;
        dryEnum = Dry();
        StartCoroutine(dryEnum);
    }

    private IEnumerator Rundown()
    {
        foreach (Texture2D tex in sprayFrames)
        {
            // Each step waits dryingTime divided by the frame count, so the whole rundown spans
            // dryingTime; e.g. 1.5 s over 10 frames waits 0.15 s per step.
            yield return new WaitForSeconds(dryingTime / sprayFrames.Length);

            NextFrame();
        }

    }

    private IEnumerator Dryng()
    {
        // The counter runs from 1 down past -0.1 in frame time, so the fade lasts about 1.1 s
        // whatever wetTime is; the value set is i / wetTime, e.g. with wetTime 1 it goes from 1 to
        // about -0.1.
        for (float i = 1; i > -0.1; i -= Time.deltaTime)
        {
            SetCutout(i / wetTime);
            yield return null;
        }
    }


    private IEnumerator Dry()
    {
        _render.enabled = true;
        SetCutout(1);
        yield return Rundown();
        yield return Dryng();

        dryEnum = null;
        _render.enabled = false;
    }

    private void NextFrame()
    {
        // On reaching the last index the counter wraps to 0 and that call sets no texture, so the
        // next rundown starts again from the first frame.
        if (_sprayFrameIndex >= sprayFrames.Length - 1)
        {
            _sprayFrameIndex = 0;
            return;
        }

        airLensMaterial.SetTexture("_CutoutReferenceTexture", sprayFramesCutout[_sprayFrameIndex]);
        airLensMaterial.SetTexture("_Normal", sprayFrames[_sprayFrameIndex]);

        _sprayFrameIndex++;
    }

    private void SetCutout(float value)
    {
        airLensMaterial.SetFloat("_Cutout", value);
    }


}
