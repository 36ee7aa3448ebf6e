/*
 * Declares only empty Start and Update callbacks, so it does nothing.
 */
using UnityEngine;

public class SliderPlusButton : MonoBehaviour
{
    void Start()
	{

    }

    void Update()
	{

    }
}
