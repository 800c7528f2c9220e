/*
 * Plain data holders for a boat and its boxes: the boat keeps timing, experience, help and ruby
 * counts, while each box tracks its item, completion, rewards, helper and scene object.
 */
using UnityEngine;

public class TortugaBoat {
	public string UID;
	public int totalExp;
	public int helpCount;
	public string state;
	public long timeStart;
	public long timeEnd;
	public int itemsToComplete;
	public int itemsCount;
	public int ruby;
}

public class TortugaBox {
	public string UID;
	public string typeID;
	public bool needHelp;
	public int index;
	public int count;
	public bool isDone;
	public bool canBuy;
	public bool merci;
	public int gold;
	public int exp;
	public string helperFarmName;
	public string helperFacebookID;
	public GameObject boxObject;
}
