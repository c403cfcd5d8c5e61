/*
 * Empty base handlers for GameObject events; subclasses override either one.
 */
using UnityEngine;

public class Link_Base : MonoBehaviour {

	public virtual void BTNProc(GameObject obj)
	{
	}

	public virtual void BTNProc_DBL(GameObject obj)
	{
		//作为双击事件,父类就不实现双击事件了
	}
}
