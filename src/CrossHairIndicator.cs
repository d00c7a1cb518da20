using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a crosshair image whose color shows the highest active state among Empty, CanAim and
/// CanAttack. Callers set or clear states as bits through AddState, which recomputes the winning
/// state and recolors only when it changes. UpdateTarget moves the crosshair to a world point's
/// screen position clamped to the middle of the screen, Clear recentres it, and attackRay casts
/// from the crosshair through the first-person camera. Instance falls back to FindObjectOfType but
/// is overwritten by whichever object was enabled last.
/// </summary>
public class CrossHairIndicator : MonoBehaviour {

    public enum CrossHairStates
    {
        Empty,
        CanAim,
        CanAttack
    }

    private static CrossHairIndicator _instance;

    private CrossHairStates _state,_stateTemp;

    /// <summary>
    /// Bit i set means the state with enum value i is active; e.g. CanAim and CanAttack together
    /// give 6.
    /// </summary>
    public int byteState;

    public bool Aim = false;

    [SerializeField]
    private Color def,canAttack,canAim;

    [SerializeField]
    private Image image;

    [SerializeField]
    private Transform root;

    public static CrossHairIndicator Instance
    {
        get
        {
            if( _instance == null)
            {
                _instance = FindObjectOfType<CrossHairIndicator>();
            }
            return _instance;
        }
    }

    public CrossHairStates state
    {
        get
        {
            return _state;
        } 
    }

    Vector3 clampedPos;

    public void AddState(CrossHairStates ch, bool isAdd = true)
    {
        // The bit for a state is 2 to its enum value, e.g. CanAttack (2) gives 4 and Empty gives
        // 1.
        byte Index = (byte)Mathf.Pow(2, (int)ch);

        if (isAdd == true)
        {
            byteState = byteState | Index;
        }
        else
        {
            byteState = byteState & ~Index;
        }

        UpdateState();
    }

    private void UpdateState()
    {
        CrossHairStates tempState = CrossHairStates.Empty;
        // Reads the int's bytes as bits and scans from the top, so the highest set enum value
        // wins; with 6 that is bit 2, CanAttack, and with no bit set the result stays Empty.
        var b = new System.Collections.BitArray(System.BitConverter.GetBytes(byteState));
        for(int i = b.Length -1;i >=0;i--)
        {
            if (b[i])
            {
                tempState = (CrossHairStates)i;
                break;
            }
        }

        // _state starts as Empty, so no color is assigned until the state first changes; before
        // that the image keeps its own color.
        if(tempState != _state )
        {
            _state = tempState;
            switch (_state)
            {
                case CrossHairStates.Empty:
                    image.color = def;
                    break;
                case CrossHairStates.CanAttack:
                    image.color = canAttack;
                    break;
                case CrossHairStates.CanAim:
                    image.color = canAim;
                    break;
                default:
                    break;
            }
        }
    }

    void OnEnable()
    {
        _instance = this;
    }

   
    public Ray attackRay
    {
        get
        {
            // Treats the image's position as a screen point in pixels when building the ray.
            return SettingsController.Instance.FPCamera.ScreenPointToRay(image.transform.position);
        }
    }

    public void UpdateTarget(Vector3 position)
    {
        root.position = SettingsController.Instance.FPCamera.WorldToScreenPoint(position);
        // Clamps x and y to 20%–80% of the screen, e.g. on a 1920-wide screen x stays within
        // 384–1536; z keeps the depth from WorldToScreenPoint.
        clampedPos.x = Mathf.Clamp(root.position.x, 0.2f * Screen.width, 0.8f * Screen.width);
        clampedPos.y = Mathf.Clamp(root.position.y, 0.2f * Screen.height, 0.8f * Screen.height);
        clampedPos.z = root.position.z;

       
        root.position = clampedPos;
    }

    public void Clear()
    {
        root.localPosition = Vector3.zero;
    }

}
