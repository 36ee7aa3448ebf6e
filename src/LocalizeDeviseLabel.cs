/*
 * Requires a UILabel and exposes a NumberType choice, and its Start does nothing.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LocalizeDeviseLabel : MonoBehaviour
{
	public enum NumberType
	{
		Int,
		UInt,
		Long
	}

	public NumberType numberType;

	private void Start()
	{
	}
}
