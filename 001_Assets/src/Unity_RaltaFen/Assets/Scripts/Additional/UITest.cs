/*
 * Gives debug toggles for thirteen UI panels that are assigned in the Inspector, each paired with
 * a public bool flag that starts true. A toggle method sets its panel active to the flag's current
 * value. Most of the methods then invert the flag, so the first call shows the panel and the next
 * call hides it. Each call also resets the panel's local scale to one.
 */
using UnityEngine;

public class UITest : MonoBehaviour
{
	/// <summary>
	/// Panels are wired in the Inspector, and calling a method whose panel is unassigned throws.
	/// </summary>
	public UnityEngine.GameObject UINotEnough;
	public UnityEngine.GameObject UIOrders;
	public UnityEngine.GameObject UISettings;
	public UnityEngine.GameObject UICharacterNeighbor;
	public UnityEngine.GameObject UINewLevel;
	public UnityEngine.GameObject UIInAppPurchase;
	public UnityEngine.GameObject UIAchievement;
	public UnityEngine.GameObject UIPutOnSale;
	public UnityEngine.GameObject UINotEnoughInventory;
	public UnityEngine.GameObject UITutorialFade;
	public UnityEngine.GameObject UITutorialWindow;
	public UnityEngine.GameObject UIFarmName;
	public UnityEngine.GameObject UIConnectionLost;
	
	/// <summary>
	/// Each flag holds the state the next call will apply. Setting one to false in the Inspector
	/// makes the first call hide its panel.
	/// </summary>
	public bool b_UINotEnough=true;
	public bool b_UIOrders=true;
	public bool b_UISettings=true;
	public bool b_UICharacterNeighbor=true;
	public bool b_UINewLevel=true;
	public bool b_UIInAppPurchase=true;
	public bool b_UIAchievement=true;
	public bool b_UIPutOnSale=true;
	public bool b_UINotEnoughInventory=true;
	public bool b_UITutorialFade=true;
	public bool b_UITutorialWindow=true;
	public bool b_UIFarmName=true;
	public bool b_UIConnectionLost=true;
	
	/// <summary>
	/// SetActive runs before the flag flips, so the value applied is the one stored before the
	/// call. The scale reset makes a panel left at another scale appear at full size.
	/// </summary>
	public void _UIConnectionLost(){
		UIConnectionLost.SetActive(b_UIConnectionLost);
		b_UIConnectionLost=!b_UIConnectionLost;
		UIConnectionLost.transform.localScale=UnityEngine.Vector3.one;
	}
		
	public void _UIFarmName(){
		UIFarmName.SetActive(b_UIFarmName);
		b_UIFarmName=!b_UIFarmName;
		UIFarmName.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UITutorialWindow(){
		UITutorialWindow.SetActive(b_UITutorialWindow);
		b_UITutorialWindow=!b_UITutorialWindow;
		UITutorialWindow.transform.localScale=UnityEngine.Vector3.one;
	}
	
	/// <summary>
	/// The flag is not inverted here, so every call applies the same state until b_UITutorialFade
	/// is changed elsewhere.
	/// </summary>
	public void _UITutorialFade(){
		UITutorialFade.SetActive(b_UITutorialFade);
		UITutorialFade.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UINotEnoughInventory(){
		UINotEnoughInventory.SetActive(b_UINotEnoughInventory);
		b_UINotEnoughInventory=!b_UINotEnoughInventory;
		UINotEnoughInventory.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UIPutOnSale(){
		UIPutOnSale.SetActive(b_UIPutOnSale);
		b_UIPutOnSale=!b_UIPutOnSale;
		UIPutOnSale.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UIAchievement(){
		UIAchievement.SetActive(b_UIAchievement);
		b_UIAchievement=!b_UIAchievement;
		UIAchievement.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UIInAppPurchase(){
		UIInAppPurchase.SetActive(b_UIInAppPurchase);
		b_UIInAppPurchase=!b_UIInAppPurchase;
		UIInAppPurchase.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UINewLevel(){
		UINewLevel.SetActive(b_UINewLevel);
		b_UINewLevel=!b_UINewLevel;
		UINewLevel.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UICharacterNeighbor(){
		UICharacterNeighbor.SetActive(b_UICharacterNeighbor);
		b_UICharacterNeighbor=!b_UICharacterNeighbor;
		UICharacterNeighbor.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UISettings(){
		UISettings.SetActive(b_UISettings);
		b_UISettings=!b_UISettings;
		UISettings.transform.localScale=UnityEngine.Vector3.one;
	}
	
	public void _UIOrders(){
		UIOrders.SetActive(b_UIOrders);
		b_UIOrders=!b_UIOrders;
		UIOrders.transform.localScale=UnityEngine.Vector3.one;

	}
	public void _UINotEnough(){
		UINotEnough.SetActive(b_UINotEnough);
		b_UINotEnough=!b_UINotEnough;
		UINotEnough.transform.localScale=UnityEngine.Vector3.one;

	}
}
