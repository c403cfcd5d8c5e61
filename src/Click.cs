/*
 * On each left-button release, spawns clickObj at the pointer, converted to world space 10 units
 * in front of the main camera.
 */
using UnityEngine;

public class Click : MonoBehaviour {

	public GameObject clickObj;

	void Start()
	{
		
	}

	void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			Vector3 pos = Input.mousePosition;
			pos.z = 10;
			pos = Camera.main.ScreenToWorldPoint(pos);

			var clickEffect = Instantiate(clickObj, pos, Quaternion.identity) as GameObject;
			clickEffect.transform.position = pos;
		}
	}
}
