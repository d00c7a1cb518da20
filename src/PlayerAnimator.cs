/*
 * Holds the player's Animator inside a serializable CharMain created along with the component.
 */
using System;
using UnityEngine;

[Serializable]
public class CharMain
{
    public Animator anim;
}

public class PlayerAnimator : MonoBehaviour
{
    public CharMain charMain = new CharMain();
}
