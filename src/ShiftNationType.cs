/*
 * Declares only empty Start, Update and OnClick callbacks, so it has no effect.
 */
using UnityEngine;

public class ShiftNationType : MonoBehaviour
{
	void Start()
	{
	
	}

	void Update()
	{
	
	}
	
	void OnClick()
	{
	}
}
