using UnityEngine;

/// <summary>
/// Health added to the player's own; it starts at 0 and nothing here sets it.
/// </summary>
public class AndroidMM : MonoBehaviour {
	public static int fHP = 0;
}
