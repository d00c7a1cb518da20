using UnityEngine;

namespace AI
{
    /// <summary>
    /// Marks an animal.
    /// </summary>
    public class SmartAI : MonoBehaviour
    {
    }
}
