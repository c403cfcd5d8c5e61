/*
 * When the AddItem toggle is set, sends one GETITEM_ message built from Item to the controller,
 * provided Item has at least two characters.
 */
using UnityEngine;

public class Editer : GlobalSetting
{
	public int RoomID = 0;
	public int RoomST = 0;

	public bool AddItem = true;

	public string Item = string.Empty;

	void Update()
	{
		if (AddItem)
		{
			AddItem = false;
			if (Item != null && Item.Length > 1)
			{
				SetItem();
			}
		}
	}

	public void SetItem()
	{
		GameObject temp = new GameObject();
		temp.name = "GETITEM_" + Item;
		GlobalSetting.core.GetController().BTNProc(temp);
		Destroy(temp);
	}
}
