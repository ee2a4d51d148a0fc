/*
 * LocalizedLabel subclass that adds a Transform reference for Chinese text.
 */
using TMPro;
using UnityEngine;

public class LocalizedReplacedLabel : LocalizedLabel
{
	public Transform chineseReplacedText;

	public void replace(string oldValue, string newValue)
	{

	}
}
