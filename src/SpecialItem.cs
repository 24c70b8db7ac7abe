/*
 * Base of the special items used from the HUD's special button; UseClip is the sound played when
 * one is used.
 */
using UnityEngine;

public abstract class SpecialItem : Weapon
{
	public AudioClip UseClip;
}
