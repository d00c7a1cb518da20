using System;

namespace GameItems
{
    public enum DamageType
    {
        Null,
        Animal
    }

    /// <summary>
    /// Body parts that get their own damage multiplier.
    /// </summary>
    public enum HumanoidParts
    {
        Head,
        Body,
        Arms,
        Legs
    }

    public enum AllItems
    {
        MakeshiftWoodenArrows = 22
    }

    public interface IInteractable
    {
    }

    /// <summary>
    /// One item's record in the balance data.
    /// </summary>
    [Serializable]
    public class DB_Core
    {
        public int id;
        public float damageScores;
    }
}
