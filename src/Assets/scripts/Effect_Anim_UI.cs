/*
 * Inherits Play and Duration from Effect_Anim unchanged and adds no members.
 */
using UnityEngine;

public class Effect_Anim_UI : Effect_Anim 
{
}
