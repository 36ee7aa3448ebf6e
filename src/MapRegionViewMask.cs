using UnityEngine;


public class MapRegionViewMask : MonoBehaviour
{
	public Rect rect;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
