using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the target's name and health percent.
/// </summary>
public class Interface_TargetInfo : MonoBehaviour
{
    public static Interface_TargetInfo instance;

    [SerializeField]
    private Text nameText, healthText;

    private void Awake()
    {
        instance = this;
    }

    public void SetInto(float percents, string name)
    {
        nameText.text = name;
        healthText.text = percents.ToString("0") + "%";
    }
}
