using UnityEngine;

/// <summary>
/// Marks the button that the Android back key presses; the key is ignored while disabled. There is
/// no back key here.
/// </summary>
public class AndroidBackButton : MonoBehaviour
{
	public bool disabled = true;
}
