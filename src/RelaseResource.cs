/*
 * Unloads the textures shown by RawImage components on this object and its children, then asks
 * Unity to unload unused assets and runs a garbage collection.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelaseResource : MonoBehaviour 
{
		public GameObject[] oTextureObjs;
		// Use this for initialization
		void Start () 
		{

		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}

		void OnDestroy2()
	{
		GlobalSetting.core.Print ("RelaseResource.OnDestroy...........");
		RawImage[] objs = this.gameObject.GetComponents<RawImage>();
		for(int i=0;i<objs.Length;i++)
		{
			Resources.UnloadAsset(objs[i].texture);
				}
		RawImage[] objs1 = this.gameObject.GetComponentsInChildren<RawImage>();
		for(int i=0;i<objs1.Length;i++)
		{
		Resources.UnloadAsset(objs1[i].texture);
		}
		// Runs after the explicit unloads so that other assets left without references are freed
		// as well.
		Resources.UnloadUnusedAssets();

		System.GC.Collect(); 
	}

	void OnDestroy()
	{
	}
}
