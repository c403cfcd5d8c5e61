using UnityEngine;
//给任何需要触发Link_Base的物件使用的
public class BTN_Base : MonoBehaviour {
	//UIControl
	public static Link_Base	Controller;

	// Use this for initialization
	void Start () {
	}
}
