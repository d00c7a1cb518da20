using UnityEngine;

/// <summary>
/// The player's health; start values and position are taken when the player starts.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    public static PlayerStats instance;

    public float maxHealth = 100;
    public float health;

    private Vector3 _startPosition;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        _startPosition = transform.position;
        SetDefaultStats();
    }

    public void HealUp()
    {
        health = maxHealth;
    }

    public void SetDefaultStats()
    {
        health = maxHealth;
    }

    public void SetDefaultPosition()
    {
        transform.position = _startPosition;
    }
}
