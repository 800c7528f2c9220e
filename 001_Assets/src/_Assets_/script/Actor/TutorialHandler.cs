/*
 * Runs a chain of tutorial steps. Each step is picked from tutorialsData by player level and
 * priority, its prompts, highlights and arrow are shown, and it finishes when a matching game
 * event arrives. Game code reports events through the Check_* and Update_* methods, which pass
 * them to Tutorial_Update only while a step is active. That coroutine compares each event with the
 * step's EventGame, target IDs and counters, and calls Tutorial_Stop once the goal is met.
 * Tutorial_Stop reports progress, removes highlights, marks the step Disabled, saves, clears
 * currentTutorialData and calls Check_Tutorial, which starts the next step. currentTutorialData is
 * the shared state: null means no step is running, and Tutorial_Start may stop a step at once if
 * the world already meets its goal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

/// <summary>
/// Reached through the static get property. Every step change goes through Tutorial_Start and
/// Tutorial_Stop, which always work in pairs on currentTutorialData.
/// </summary>
public class TutorialHandler : MonoBehaviour
{
    /// <summary>
    /// Used only by Initialization, which calls its Do_Load.
    /// </summary>
    public TutorialInit tutorialInit;
    public TutorialDataManager tutorialDataManager;
	
	/// <summary>
	/// Set to between 0 and 3 by CountReadyChicken. Tutorial_Start takes one from it each time an
	/// INVENTORY_READY step with second target ID "7061" stops, so CountReadyChicken must run
	/// before such a step starts for the count to matter.
	/// </summary>
	public int chickenReadyCount;
	
    /// <summary>
    /// Holds every step. GetTutorial, Tutorial_Start and both skip methods search it, and an
    /// entry's Disabled flag keeps that step from being picked again.
    /// </summary>
    public List<TutorialData> tutorialsData;

    /// <summary>
    /// The running step, or null when none is running. Each Check_* method returns early on null,
    /// and Check_Tutorial_Coroutine starts a new step only while this is null.
    /// </summary>
    public TutorialData currentTutorialData;
    /// <summary>
    /// Written by Tutorial_Stop: true if the step that just ended used the speech UI, otherwise
    /// false.
    /// </summary>
    public bool isPrevSpeech;

	/// <summary>
	/// Set only by CountReadyChicken, when the "TurtleBoat" building is in STATE_READY.
	/// Tutorial_Start reads it for a BUILDING_CONSTRUCTED_COMPLETE step, resets it to false and
	/// stops that step straight away.
	/// </summary>
	bool dockBuilt;
	
    /// <summary>
    /// Returns Singleton&lt;TutorialHandler&gt;.Instance, so every caller shares one handler.
    /// </summary>
    public static TutorialHandler get
    {
        get { return Singleton<TutorialHandler>.Instance; }
    }

    /// <summary>
    /// Hands loading over to tutorialInit.Do_Load. Nothing else in this class runs on load.
    /// </summary>
    public void Initialization()
    {
        tutorialInit.Do_Load();
    }

    /// <summary>
    /// Short accessor for tutorialDataManager.
    /// </summary>
    public TutorialDataManager data
    {
        get { return tutorialDataManager; }
    }
    
    /// <summary>
    /// The early return avoids starting a coroutine when no step is active.
    /// Tutorial_Update_Coroutine tests for null again, in case the step ends before it runs.
    /// </summary>
    public void Check_Level_Add()
    {
        if (currentTutorialData == null) return;

        // Level events carry no object, so the ID and UID are empty and the amount is 0. None of
        // them is read for this event kind.
        Tutorial_Update(TypesData.TUTORIAL_EVENT_LEVEL_ADD, string.Empty, string.Empty, 0);
    }
    
    public void Check_Expirience_Add()
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_EXPIRIENCE_ADD, string.Empty, string.Empty, 0);
    }

    /// <summary>
    /// The resource type goes in the object ID slot and the UID stays empty. The matching branch in
    /// Tutorial_Update_Coroutine does nothing with either.
    /// </summary>
    public void Check_Resource_Add(string resourceType, int resourceAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_RESOURCE_ADD, resourceType, string.Empty, resourceAmount);
    }

    public void Check_Resource_Remove(string resourceType, int resourceAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_RESOURCE_REMOVE, resourceType, string.Empty, resourceAmount);
    }
    
    /// <summary>
    /// Inventory events pass ID, UID and amount unchanged. Only INVENTORY_READY steps compare them,
    /// against the step's second target ID.
    /// </summary>
    public void Check_Inventory_Add(string inventoryID, string inventoryUID, int inventoryAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_INVENTORY_ADD, inventoryID, inventoryUID, inventoryAmount);
    }
    
    public void Check_Inventory_Remove(string inventoryID, string inventoryUID, int inventoryAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_INVENTORY_REMOVE, inventoryID, inventoryUID, inventoryAmount);
    }
    
    /// <summary>
    /// Reports that an item is ready. For an INVENTORY_READY step, an objectID equal to TargetID[1]
    /// finishes the step.
    /// </summary>
    public void Check_Inventory_Ready(string inventoryID, string inventoryUID, int inventoryAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_INVENTORY_READY, inventoryID, inventoryUID, inventoryAmount);
    }

    /// <summary>
    /// For BUILDING_ON_MAP_ADD steps the UID must be one of the step's TargetUID entries, and
    /// buildingAmount is then added to EventCounter.
    /// </summary>
    public void Check_Building_OnMap_Add(string buildingID, string buildingUID, int buildingAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_ADD, buildingID, buildingUID, buildingAmount);
    }
    
    /// <summary>
    /// Remove events add their amount to EventCounter without checking ID or UID.
    /// </summary>
    public void Check_Building_OnMap_Remove(string buildingID, string buildingUID, int buildingAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_REMOVE, buildingID, buildingUID, buildingAmount);
    }
    
    /// <summary>
    /// Only the building ID is sent. A SPEED_UP step stops when it equals the first target ID.
    /// </summary>
    public void Check_Building_OnMap_SpeedUp(string buildingID)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_SPEED_UP, buildingID, string.Empty, 0);
    }

    /// <summary>
    /// A CONSTRUCTED_COMPLETE step stops only when buildingUID equals its first TargetUID.
    /// </summary>
    public void Update_Building_OnMap_ConstructedComplete(string buildingID, string buildingUID)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE, buildingID, buildingUID, 0);
    }
    
    /// <summary>
    /// The UID is dropped here, because a CONSTRUCTED_COMPLETE_OPEN step stops on any event of its
    /// kind.
    /// </summary>
    public void Update_Building_OnMap_ConstructedComplete_Open(string buildingID, string buildingUID)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE_OPEN, buildingID, string.Empty, 0);
    }

    /// <summary>
    /// The amount is added to EventCounter when inventoryID equals the step's first target ID. Step
    /// "43" also accepts two other item IDs.
    /// </summary>
    public void Check_Building_Inventory_Add(string inventoryID, string inventoryUID, int inventoryAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD, inventoryID, inventoryUID, inventoryAmount);
    }
    
    public void Check_Building_Inventory_Remove(string inventoryID, string inventoryUID, int inventoryAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE, inventoryID, inventoryUID, inventoryAmount);
    }
	
	/// <summary>
	/// Sends two events, each with amount 1, so a step of either character event kind reacts. Only
	/// the one equal to the current EventGame has any effect.
	/// </summary>
	public void Check_Character_Move_To_Complete(string characterID, string characterUID)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_EVENT_GET_CHARACTER, characterID, characterUID, 1);
        Tutorial_Update(TypesData.TUTORIAL_EVENT_GET_CHARACTER_WITH_PARAMETER, characterID, characterUID, 1);
    }

    /// <summary>
    /// The neighbor ID and UID are not passed on. The event is tagged TUTORIAL_UI_NEIGHBOR_BUY, and
    /// a step whose EventGame equals that value stops on any such event.
    /// </summary>
    public void Check_Neighbor_Buy(string neighborID, string neighborUID, string inventoryID, string inventoryUID, int inventoryAmount)
    {
        if (currentTutorialData == null) return;

        Tutorial_Update(TypesData.TUTORIAL_UI_NEIGHBOR_BUY, inventoryID, inventoryUID, inventoryAmount);
    }
    
    /// <summary>
    /// Runs as a coroutine. Unity runs its body straight away up to the first yield, so the check
    /// happens before this call returns.
    /// </summary>
    public void Check_Tutorial()
    {
        StartCoroutine(Check_Tutorial_Coroutine());
    }

    /// <summary>
    /// Takes the best eligible step and starts it only if no step is running. Three start-event
    /// kinds, and every step that is not a send-order step, start at once. A send-order step waits
    /// until UIOrders shows a new item.
    /// </summary>
    private IEnumerator Check_Tutorial_Coroutine()
    {
        TutorialData tutorialData = GetTutorial();
        if (currentTutorialData == null && tutorialData != null)
        {
            if (tutorialData.StartEvent == TypesData.TUTORIAL_START_EVENT_NEW_LEVEL)
            {
                Tutorial_Start(tutorialData);
            }
            else if (tutorialData.StartEvent == TypesData.TUTORIAL_START_EVENT_SPECIAL_BUILDING_BUILDED_COMPLETE)
            {
                Tutorial_Start(tutorialData);
            }
            else if (tutorialData.StartEvent == TypesData.TUTORIAL_START_EVENT_CHARACTER_COMING)
            {
                Tutorial_Start(tutorialData);
            }
            else
            {
                // Send-order steps need an order item shown. If there is none yet, starting is
                // handed to WaitForNewOrderItem and currentTutorialData stays null meanwhile.
                if (tutorialData.EventGame == TypesData.TUTORIAL_EVENT_SEND_ORDER)
                {
                    if (UIOrders.get.newItem)
                        Tutorial_Start(tutorialData);
                    else
                        StartCoroutine(WaitForNewOrderItem(tutorialData));
                }
                else
                {
                    Tutorial_Start(tutorialData);
                }
            }
        }
        // Single yield so the method can run as a coroutine. All the work above finishes within
        // the StartCoroutine call.
        yield return null;
    }
    
    /// <summary>
    /// Checks UIOrders.get.newItem every 0.1 s. If the flag turns true 0.35 s after the first
    /// check, the checks at 0, 0.1, 0.2 and 0.3 s fail and the step starts at about 0.4 s.
    /// </summary>
    private IEnumerator WaitForNewOrderItem(TutorialData tutorialData)
    {
        while (!UIOrders.get.newItem)
            yield return new WaitForSeconds(0.1f);

        Tutorial_Start(tutorialData);
    }
	
	/// <summary>
	/// Counts how many of the buildings with UIDs "Chicken_0", "Chicken_1" and "Chicken_2" are
	/// animal buildings with inventoryCompleted. A missing building, or one that is not a
	/// BuildingTypeAnimal (the as cast gives null), is skipped. If only 0 and 2 are complete, the
	/// count is 2.
	/// </summary>
	public void CountReadyChicken()
	{
		// The count is reset on each call, so it reflects the current map rather than adding to
		// earlier calls.
		chickenReadyCount = 0;
		BuildingTypeAnimal chick0 = BuildingHandler.get.data.GetBuildingOnMapByUID("Chicken_0") as BuildingTypeAnimal;
		BuildingTypeAnimal chick1 = BuildingHandler.get.data.GetBuildingOnMapByUID("Chicken_1") as BuildingTypeAnimal;
		BuildingTypeAnimal chick2 = BuildingHandler.get.data.GetBuildingOnMapByUID("Chicken_2") as BuildingTypeAnimal;
		if (chick0 != null && chick0.inventoryCompleted)
			chickenReadyCount++;
		if (chick1 != null && chick1.inventoryCompleted)
			chickenReadyCount++;
		if (chick2 != null && chick2.inventoryCompleted)
			chickenReadyCount++;
		
		// Only sets dockBuilt to true and never clears it. Tutorial_Start clears it after using
		// it.
		if (BuildingHandler.get.data.GetBuildingOnMapByUID("TurtleBoat").data.TimeAction.State == TypesData.STATE_READY)
			dockBuilt = true;
	}

    /// <summary>
    /// Precondition: tutorialData must be an element of tutorialsData, because IndexOf returns -1
    /// for anything else and the index would fail. The order is: set up the UI, run event-specific
    /// setup that may stop the step and return early, add blink highlights, place arrows, then
    /// refresh the arrow.
    /// </summary>
    public void Tutorial_Start(TutorialData tutorialData)
    {
        currentTutorialData = tutorialData;
        // The step is disabled as it starts, so GetTutorial cannot pick it again even if it stops
        // right away below.
        tutorialsData[tutorialsData.IndexOf(tutorialData)].Disabled = true;

        if (!string.IsNullOrEmpty(currentTutorialData.UIType))
        {
            if (currentTutorialData.UIType == TypesData.TUTORIAL_UI_NEIGHBOR_BUY)
            {
                UICharacterNeighbor.get.UI_DoVisible();
                UITutorialSpeech.get.UI_DoHide_();
            }
            else if (currentTutorialData.UIType == TypesData.TUTORIAL_UI_FADE)
            {
                // The fade and window prompts are skipped while the new-level window is showing.
                if (!UINewLevel.get.visible)
                    UITutorialFade.get.UI_DoVisible_By_Addit_Value(currentTutorialData.UIMessage, currentTutorialData.UITarget);
            }
            else if (currentTutorialData.UIType == TypesData.TUTORIAL_UI_SPEECH)
            {
                UITutorialSpeech.get.UpdateMessage();

                // The animated speech bubble is shown for every speech step except FRIENDS2,
                // TAP_ROADSIDESHOP and FRIENDS3. For TAP_ROADSIDESHOP the panel is switched on
                // directly.
                if (currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_FRIENDS2 && 
                    currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_TAP_ROADSIDESHOP &&
                    currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_FRIENDS3)
                {
                    UITutorialSpeech.get.UI_DoVisible_Animation();
                    UITutorialSpeech.get.UI_DoVisible_Animation_Speech();
                }
				if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ROADSIDESHOP)
				{
					UITutorialSpeech.get.panel.SetActive(true);
				}
            }
            else if (currentTutorialData.UIType == TypesData.TUTORIAL_UI_WINDOW)
            {
                if (!UINewLevel.get.visible)
                    UITutorialWindow.get.UI_DoVisible_By_Addit_Value(currentTutorialData.UIMessage, currentTutorialData.UITarget, currentTutorialData.UITargetValue);
            }
            else if (currentTutorialData.UIType == TypesData.TUTORIAL_UI_FARM_NAME)
            {
                UIFarmName.get.UI_DoVisible();
            }
        }

        if (!string.IsNullOrEmpty(currentTutorialData.EventGame))
        {
            // Spawns the tutorial neighbor for TargetType. The step then waits for a GET_CHARACTER
            // event, which points the arrow but does not stop it.
            if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_GET_CHARACTER)
            {
                CharacterNeighborHandler.get.CreateCharacter_Tutorial(currentTutorialData.TargetType);
            }
            
            // A one-shot step. If the current neighbor's ID equals TargetType, its state handler
            // runs. Either way the step stops at once and the rest of this method is skipped.
            if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_OUT_CHARACTER)
            {
                if (CharacterNeighborHandler.get.currentCharacterNeighbor != null && CharacterNeighborHandler.get.currentCharacterNeighbor.data != null)
                {
                    if (CharacterNeighborHandler.get.currentCharacterNeighbor.data.ID == currentTutorialData.TargetType)
                    {
                        CharacterNeighborHandler.get.currentCharacterNeighbor.Character_State_Handle();
                        Tutorial_Stop();
                        return;
                    }
                }

                Tutorial_Stop();
                return;
            }
            
            // Spawns the character with TargetID[0] and EventCount as parameters, then asks the
            // neighbor handler to fetch tutorial data over the network.
            if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_GET_CHARACTER_WITH_PARAMETER)
            {
                CharacterNeighborHandler.get.CreateCharacter_Tutorial(
                    currentTutorialData.TargetType, currentTutorialData.TargetID[0], currentTutorialData.EventCount);
                    
                CharacterNeighborHandler.get.Network_GetTutorialData();
            }
            else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_ADD)
            {
                // Seeds EventCounter with the target UIDs already on the map. With 3 target UIDs
                // and 2 present, EventCounter becomes 2 and the step goes on. With all 3 present
                // it stops at once. Later add events raise the counter toward EventCount.
                int counter = 0;
                for (int i = 0; i < currentTutorialData.TargetUID.Count; i++)
                {
                    if (BuildingHandler.get.data.GetBuildingOnMapByUID(currentTutorialData.TargetUID[i]) != null)
                        counter++;
                }

                currentTutorialData.EventCounter = counter;

                if (counter == currentTutorialData.TargetUID.Count)
                {
                    Tutorial_Stop();
                    return;
                }
            }
            else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE_OPEN)
            {
                // If the first target building is already STATE_BUILT, the goal is met and the
                // step ends immediately.
                if (BuildingHandler.get.data.GetBuildingOnMapByUID(currentTutorialData.TargetUID[0]).data.TimeAction.State == TypesData.STATE_BUILT)
                {
                    Tutorial_Stop();
                    return;
                }
            }
            else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
            {
                // Counts target buildings that already have inventoryCurrent set and stores the
                // result in EventCounter. If every target has one, the step stops before any
                // highlight is shown.
                int counter = 0;
                for (int i = 0; i < currentTutorialData.TargetUID.Count; i++)
                {
                    BuildingType building = BuildingHandler.get.data.GetBuildingOnMapByUID(currentTutorialData.TargetUID[i]);
                    
                    if (building != null && building.inventoryCurrent != null)
                        counter++;
                }

                currentTutorialData.EventCounter = counter;

                if (counter == currentTutorialData.TargetUID.Count)
                {
                    Tutorial_Stop();
                    return;
                }
            }
            else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY)
            {
				// Reads TargetID[1], so these steps need at least two target IDs. The two known
				// second IDs use different ready checks.
				if (currentTutorialData.TargetID[1].Equals("7001"))
				{
					BuildingType building = BuildingHandler.get.data.GetBuildingOnMapByUID(currentTutorialData.TargetUID[0]);
					if (building != null)
					{
						// For "7001", a first target building with any item in inventoryInReady
						// already meets the goal.
						if (building.inventoryInReady.Count > 0)
						{
							Tutorial_Stop();
							return;
						}
					}
				}
				else if (currentTutorialData.TargetID[1].Equals("7061"))
				{
					// For "7061", one ready chicken counted by CountReadyChicken is used up per
					// step. A count of 2 lets two such steps end on start.
					if (chickenReadyCount > 0)
					{
						chickenReadyCount--;
						Tutorial_Stop();
						return;
					}
				}
            }
        }

        // Highlights need both UIEvent and UIName. UIName is compared with each window's transform
        // name in turn, and only the first match acts.
        if (!string.IsNullOrEmpty(currentTutorialData.UIEvent) && !string.IsNullOrEmpty(currentTutorialData.UIName))
        {
            if (currentTutorialData.UIEvent == TypesData.TUTORIAL_UI_EVENT_BLINK)
            {
                if (currentTutorialData.UIName == UIStore.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                        UIStore.get.data.UI_AnimationBlinkAdd(currentTutorialData.TargetID[0]);
                }
                else if (currentTutorialData.UIName == UIInventoryProgressBar.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
					{
						// Places the arrow over the first target building, offset (-50, 220, 0),
						// and blinks the speed-up button for TargetID[0].
						TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(BuildingHandler.get.data.GetBuildingOnMapByUID(currentTutorialData.TargetUID[0]).GetCellPosition, new Vector3(-50, 220, 0));
                        UIInventoryProgressBar.get.UI_AnimationBlinkSpeedUpButton_Add(currentTutorialData.TargetID[0]);
					}
                }
                else if (currentTutorialData.UIName == UICMProductionBuilding.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                    {
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY)
                        {
                            UICMProductionBuilding.get.UI_AnimationBlinkSpeedUpButton_Add(
                                currentTutorialData.TargetID[0]);
                        }
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                        {   
                            UICMProductionBuilding.get.UI_AnimationBlinkAdd(
                                currentTutorialData.TargetID[0]);
                        }
                    }
                }
                else if (currentTutorialData.UIName == UICMField.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                    {
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                        {   
                            UICMField.get.UI_AnimationBlinkAdd(
                                currentTutorialData.TargetID[0]);
                        }
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE)
                        {   
                            // Removal steps on fields blink the fixed item ID "7009" instead of a
                            // target ID.
                            UICMField.get.UI_AnimationBlinkAdd(
                                "7009");
                        }
                    }
                }
                else if (currentTutorialData.UIName == UICMAnimalPaddock.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                    {
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                        {   
                            UICMAnimalPaddock.get.UI_AnimationBlinkAdd(
                                currentTutorialData.TargetID[0]);
                        }
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE)
                        {   
                            // Removal steps in the animal paddock blink the fixed item ID "7026".
                            UICMAnimalPaddock.get.UI_AnimationBlinkAdd(
                                "7026");
                        }
                    }
                }
                else if (currentTutorialData.UIName == UIOrders.get.transform.name)
                {
                    // The order window has no target check. It blinks the send button and points
                    // the arrow at the building found by ID "5004".
                    UIOrders.get.UI_AnimationBlinkSendButton_Add();
                    
                    TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(BuildingHandler.get.data.Building_OnMap_Get_By_ID(
                        "5004").GetCellPosition, new Vector3(0, 200, 0));
                }
                else if (currentTutorialData.UIName == UIFriends.get.transform.name)
                {
                    UIFriends.get.UI_AnimationBlinkSendButton_Add();
                    UIFriends.get.UI_AnimationBlinkSendButton_Start();
                }
                else if (currentTutorialData.UIName == UIUserMap.get.transform.name)
                {
                    UIUserMap.get.UI_AnimationBlinkSendButton_Add();
                    UIUserMap.get.UI_AnimationBlinkSendButton_Start();
                }
            }
        }

        if (!string.IsNullOrEmpty(currentTutorialData.EventGame))
        {
            // Places the arrow over building "5005", then hides it straight away unless
            // UIRoadsideShop reports isFriend.
            if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ROADSIDESHOP)
            {
                TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(BuildingHandler.get.data.Building_OnMap_Get_By_ID(
                    "5005").GetCellPosition, new Vector3(0, 200, 0));
					
				if (!UIRoadsideShop.get.isFriend)
				{
					TutorialGIArrow.get.GI_DoHide();
				}
            }
            
            // Points at the building whose ID is TargetID[0], so these steps need at least one
            // target ID.
            if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TAP_ONMAP)
            {
                TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(BuildingHandler.get.data.Building_OnMap_Get_By_ID(
                    currentTutorialData.TargetID[0]).GetCellPosition, new Vector3(0, 200, 0));
            }
			
			// Uses the flag set by CountReadyChicken. It is reset before stopping so that the next
			// CONSTRUCTED_COMPLETE step does not end on start as well.
			if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE)
			{				
				if (dockBuilt)
				{
					dockBuilt = false;
					Tutorial_Stop();
				}
			}
        }

        // Runs even after a Tutorial_Stop in the branch above. By then Check_Tutorial may already
        // have made another step current, or left none.
        Tutorial_Arrow_Update();
    }

    /// <summary>
    /// Expects an active step. Steps: report the step ID to BGClientHandler, undo the highlights
    /// Tutorial_Start added, hide the speech and the arrow, mark the step Disabled, save, clear it,
    /// then pick the next step.
    /// </summary>
    public void Tutorial_Stop()
    {
        if (currentTutorialData != null)
        {
            // TutorialProgressComplete gets the server reply. Nothing below waits for it.
            BGClientHandler.get.TutorialProgress(currentTutorialData.ID, TutorialProgressComplete);
        }
        
        if (!string.IsNullOrEmpty(currentTutorialData.UIEvent) && !string.IsNullOrEmpty(currentTutorialData.UIName))
        {
            if (currentTutorialData.UIEvent == TypesData.TUTORIAL_UI_EVENT_BLINK)
            {
                // Each branch undoes the blink added for the same UIName and EventGame in
                // Tutorial_Start.
                if (currentTutorialData.UIName == UIStore.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                        UIStore.get.data.UI_AnimationBlinkRemove(currentTutorialData.TargetID[0]);
                }
                else if (currentTutorialData.UIName == UIInventoryProgressBar.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                    	UIInventoryProgressBar.get.UI_AnimationBlinkSpeedUpButton_Remove();
                }
                else if (currentTutorialData.UIName == UICMProductionBuilding.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                    {
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY)
                        {
                            UICMProductionBuilding.get.UI_AnimationBlinkSpeedUpButton_Remove();
                            UICMProductionBuilding.get.UI_AnimationBlinkSpeedUpButton_Stop();
                        }
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                        {   
                            UICMProductionBuilding.get.UI_AnimationBlinkRemove(
                                currentTutorialData.TargetID[0]);
                        }
                    }
                }
                else if (currentTutorialData.UIName == UICMField.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                    {
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                        {   
                            UICMField.get.UI_AnimationBlinkStop();
                            UICMField.get.UI_AnimationBlinkRemove(
                                currentTutorialData.TargetID[0]);
                        }
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE)
                        {   
                            // Removes the fixed "7009" blink that Tutorial_Start added for field
                            // removal steps.
                            UICMField.get.UI_AnimationBlinkRemove(
                                "7009");
                            UICMField.get.UI_AnimationBlinkRemove(
                                "7009");
                        }
                    }
                }
                else if (currentTutorialData.UIName == UICMAnimalPaddock.get.transform.name)
                {
                    if (currentTutorialData.TargetID != null && currentTutorialData.TargetID.Count > 0)
                    {
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                        {   
                            UICMAnimalPaddock.get.UI_AnimationBlinkRemove(
                                currentTutorialData.TargetID[0]);
                            UICMAnimalPaddock.get.UI_AnimationBlinkRemove(
                                currentTutorialData.TargetID[0]);
                        }
                        if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE)
                        {   
                            // Removes the fixed "7026" blink that Tutorial_Start added for paddock
                            // removal steps.
                            UICMAnimalPaddock.get.UI_AnimationBlinkRemove(
                                "7026");
                            UICMAnimalPaddock.get.UI_AnimationBlinkRemove(
                                "7026");
                        }
                    }
                }
                else if (currentTutorialData.UIName == UIOrders.get.transform.name)
                {
                    // Stops the send-button blink that Tutorial_Start set on the order window.
                    if (currentTutorialData.TargetID != null)
                    {
                        UIOrders.get.UI_AnimationBlinkSendButton_Remove();
                        UIOrders.get.UI_AnimationBlinkSendButton_Stop();
                    }
                }
            }
        }
        
        // Records whether the ending step used speech. The bubble is hidden for speech steps other
        // than FRIENDS, FRIENDS2 and TAP_ROADSIDESHOP. That is not the same set of events
        // Tutorial_Start skipped when showing it.
        if (currentTutorialData.UIType == TypesData.TUTORIAL_UI_SPEECH)
        {
            isPrevSpeech = true;
            
            if (currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_FRIENDS &&
                currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_FRIENDS2 &&
                currentTutorialData.EventGame != TypesData.TUTORIAL_EVENT_TAP_ROADSIDESHOP)
            {
                UITutorialSpeech.get.UI_DoHide_Animation();
                UITutorialSpeech.get.UI_DoHide_Animation_Speech();
            }
            
            if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_FRIENDS2)
            {
                UITutorialSpeech.get.panel.SetActive(false);
            }
        }
        else
        {
            isPrevSpeech = false;
        }

        // The arrow is hidden for every step type, so any arrow the next step needs is placed
        // again when it starts.
        TutorialGIArrow.get.GI_DoHide();

        // Already set in Tutorial_Start. It is set again so the save below writes the step as
        // disabled.
        currentTutorialData.Disabled = true;

        // Saves through LocalStorageHandler after the flag change. The skip methods save the same
        // way.
        LocalStorageHandler.get.data.Data_Save();

        // Must be cleared before Check_Tutorial, because Check_Tutorial_Coroutine starts a new
        // step only while currentTutorialData is null.
        currentTutorialData = null;

        Check_Tutorial();
    }

    /// <summary>
    /// Runs the handling as a coroutine. Its body runs straight away up to its single yield, so a
    /// stop triggered by the event happens inside this call.
    /// </summary>
    public void Tutorial_Update(string tutorialEvent, string objectID, string objectUID, int objectAmount)
    {
        StartCoroutine(Tutorial_Update_Coroutine(tutorialEvent, objectID, objectUID, objectAmount));
    }

    /// <summary>
    /// Events whose type differs from the current EventGame are ignored. For counting kinds the
    /// counter must reach exactly EventCount: with EventCount 3 and EventCounter 1, an event of
    /// amount 2 makes 3 and stops the step.
    /// </summary>
    private IEnumerator Tutorial_Update_Coroutine(string tutorialEvent, string objectID, string objectUID, int objectAmount)
    {
        if (currentTutorialData != null)
        {
            if (!string.IsNullOrEmpty(currentTutorialData.EventGame))
            {
                if (currentTutorialData.EventGame == tutorialEvent)
                {
                    if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_ADD)
                    {
                        // Only UIDs listed in TargetUID count toward a BUILDING_ON_MAP_ADD step.
                        if (currentTutorialData.TargetUID.Contains(objectUID))
                        {
                            currentTutorialData.EventCounter += objectAmount;

                            if (currentTutorialData.EventCounter == currentTutorialData.EventCount)
                            {
                                Tutorial_Stop();
                            }
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_REMOVE)
                    {
                        // Any removal counts, whatever its ID or UID.
                        currentTutorialData.EventCounter += objectAmount;

                        if (currentTutorialData.EventCounter == currentTutorialData.EventCount)
                        {
                            Tutorial_Stop();
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_SPEED_UP)
                    {
                        // Compares with the first target ID, so a SPEED_UP step needs at least one
                        // target ID.
                        if (currentTutorialData.TargetID[0] == objectID)
                        {
                            Tutorial_Stop();
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_EXPIRIENCE_ADD)
                    {
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_ADD)
                    {
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_REMOVE)
                    {
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY)
                    {
                        // Uses the second target ID, the same one Tutorial_Start reads for the
                        // ready checks.
                        if (currentTutorialData.TargetID[1] == objectID)
                        {
                            Tutorial_Stop();
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_LEVEL_ADD)
                    {
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_RESOURCE_ADD)
                    {
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_RESOURCE_REMOVE)
                    {
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_TARGET_TYPE_INVENTORY)
                    {
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_NEIGHBOR_BUY)
                    {
                        // Guards against an empty target list before comparing the first target
                        // ID.
                        if (currentTutorialData.TargetID.Count > 0)
                        {
                            if (currentTutorialData.TargetID[0] == objectID)
                            {
                                Tutorial_Stop();
                            }
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_GET_CHARACTER)
                    {
                        // Does not stop the step. When the neighbor matches TargetType and is of
                        // the tutorial character type, the arrow moves over that character.
                        if (objectID == currentTutorialData.TargetType &&
                            CharacterNeighborHandler.get.currentCharacterNeighbor.data.Type == TypesData.CHARACTER_NEIGHBOR_TUTORIAL)
                        {
                            TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(
                                CharacterNeighborHandler.get.currentCharacterNeighbor.GetCellPosition,
                                new Vector3(0, 200, 0));
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_GET_CHARACTER_WITH_PARAMETER)
                    {
                        // Points the arrow at the current neighbor on every such event, with no ID
                        // check.
                        TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(
                            CharacterNeighborHandler.get.currentCharacterNeighbor.GetCellPosition,
                            new Vector3(0, 200, 0));
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                    {
                        // Adds amounts for the first target ID. Step "43" also counts "7003" and
                        // "7004": with EventCount 2, one of each brings EventCounter from 0 to 2
                        // and stops the step.
                        if (currentTutorialData.TargetID[0] == objectID)
                        {
                            currentTutorialData.EventCounter += objectAmount;

                            if (currentTutorialData.EventCounter == currentTutorialData.EventCount)
                            {
                                Tutorial_Stop();
                            }
                        }
						else if (currentTutorialData.ID.Equals("43"))
						{
							if (objectID.Equals("7003") || objectID.Equals("7004"))
							{
								currentTutorialData.EventCounter += objectAmount;

                            	if (currentTutorialData.EventCounter == currentTutorialData.EventCount)
                            	{
                                	Tutorial_Stop();
                            	}
							}
						}
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE)
                    {
                        if (currentTutorialData.TargetID[0] == objectID)
                        {
                            currentTutorialData.EventCounter += objectAmount;

                            if (currentTutorialData.EventCounter == currentTutorialData.EventCount)
                            {
                                Tutorial_Stop();
                            }
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE)
                    {
                        // Stops only when the completed building's UID matches the first target
                        // UID.
                        if (currentTutorialData.TargetUID[0] == objectUID)
                        {
							Tutorial_Stop();
                        }
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_CONSTRUCTED_COMPLETE_OPEN)
                    {
                        Tutorial_Stop();
                    }
                    else if (currentTutorialData.EventGame == TypesData.TUTORIAL_UI_NEIGHBOR_BUY)
                    {
						Tutorial_Stop();
                    }

                    // Refreshes the arrow after every matching event. If the step just stopped,
                    // this acts on whichever step is now current.
                    Tutorial_Arrow_Update();
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Runs the arrow placement as a coroutine. Its body runs straight away up to the single yield.
    /// </summary>
    public void Tutorial_Arrow_Update()
    {
        StartCoroutine(Tutorial_Arrow_Update_Coroutine());
    }

    /// <summary>
    /// For each event kind, looks through TargetUID in order and places the arrow over the first
    /// building that meets that kind's condition. If none matches, the arrow is left unchanged
    /// rather than hidden.
    /// </summary>
    private IEnumerator Tutorial_Arrow_Update_Coroutine()
    {
        if (currentTutorialData != null)
        {
            if (!string.IsNullOrEmpty(currentTutorialData.EventGame))
            {
                // For INVENTORY_ADD the arrow goes to the first target that has inventoryCurrent
                // set.
                if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_ADD)
                {
                    BuildingType buildingType = null;
                    for (int i = 0; i < currentTutorialData.TargetUID.Count; i++)
                    {
                        if (buildingType == null)
                        {
                            BuildingType tempBuildingType = 
                                BuildingHandler.get.data.Building_OnMap_Get(currentTutorialData.TargetUID[i]);

                            if (tempBuildingType != null)
                            {
                                if (tempBuildingType.inventoryCurrent != null)
                                    buildingType = tempBuildingType;
                            }
                        }
                    }

                    if (buildingType != null)
                    {
                        TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(buildingType.GetCellPosition, new Vector3(0, 200, 0));
                    }
                }
                else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_REMOVE)
                {
                    BuildingType buildingType = null;
                    for (int i = 0; i < currentTutorialData.TargetUID.Count; i++)
                    {
                        if (buildingType == null)
                        {
                            BuildingType tempBuildingType =
                                BuildingHandler.get.data.Building_OnMap_Get(currentTutorialData.TargetUID[i]);

                            if (tempBuildingType != null)
                            {
                                if (tempBuildingType.inventoryCurrent == null)
                                    buildingType = tempBuildingType;
                            }
                        }
                    }

                    if (buildingType != null)
                    {
                        TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(buildingType.GetCellPosition, new Vector3(0, 155, 0));
                    }
                }
                else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_ON_MAP_ADD)
                {
                    // When the first target ID is "3004", the arrow points at "ChickenPaddock1"
                    // instead of a target UID. The lookup runs only if TargetUID is not empty.
                    if (currentTutorialData.TargetID[0] == "3004")
                    {
                        BuildingType buildingType = null;
                        for (int i = 0; i < currentTutorialData.TargetUID.Count; i++)
                        {
                            if (buildingType == null)
                            {
                                BuildingType tempBuildingType =
                                    BuildingHandler.get.data.Building_OnMap_Get("ChickenPaddock1");

                                buildingType = tempBuildingType;
                                
                            }
                        }

                        if (buildingType != null)
                        {
                            TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(buildingType.GetCellPosition, new Vector3(0, 200, 0));
                        }
                    }
                }
                else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_ADD)
                {
                    // Goes to the first target building whose inventoryCurrent is not set.
                    BuildingType buildingType = null;
                    for (int i = 0; i < currentTutorialData.TargetUID.Count; i++)
                    {
                        if (buildingType == null)
                        {
                            BuildingType tempBuildingType =
                                BuildingHandler.get.data.Building_OnMap_Get(currentTutorialData.TargetUID[i]);

                            if (tempBuildingType != null)
                            {
                                if (tempBuildingType.inventoryCurrent == null)
                                    buildingType = tempBuildingType;
                            }
                        }
                    }

                    if (buildingType != null)
                    {
                        // Field buildings get a height offset of 50. Other buildings get 200.
                        if (buildingType.data.Type == TypesData.TYPE_FIELD)
                        {
                            TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(buildingType.GetCellPosition, new Vector3(0, 50, 0));
                        }
                        else
                        {
                            TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(buildingType.GetCellPosition, new Vector3(0, 200, 0));
                        }
                    }
                }
                else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE ||
                         currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY)
                {
                    // Takes the first target with inventoryCurrent set. For
                    // BUILDING_INVENTORY_REMOVE, any existing target qualifies, so the first one
                    // found on the map is used.
                    BuildingType buildingType = null;
                    for (int i = 0; i < currentTutorialData.TargetUID.Count; i++)
                    {
                        if (buildingType == null)
                        {
                            BuildingType tempBuildingType =
                                BuildingHandler.get.data.Building_OnMap_Get(currentTutorialData.TargetUID[i]);

                            if (tempBuildingType != null)
                            {
                                if (tempBuildingType.inventoryCurrent != null)
                                    buildingType = tempBuildingType;
                                else if (currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_BUILDING_INVENTORY_REMOVE)
                                    buildingType = tempBuildingType;
                            }
                        }
                    }

                    if (buildingType != null)
                    {
                        TutorialGIArrow.get.GI_DoVisible_By_Addit_Value(buildingType.GetCellPosition, new Vector3(0, 155, 0));
                    }
                }
            }
        }

        yield return null;
    }

    /// <summary>
    /// Keeps steps whose RequireLevel is at most the current level and that are not Disabled, sorts
    /// them by ascending Priority and returns the first, or null if none is left. At level 3, with
    /// steps at (level 2, priority 5), (level 3, priority 1) and (level 4, priority 0), the second
    /// is chosen.
    /// </summary>
    public TutorialData GetTutorial()
    {
        TutorialData tutorial = new TutorialData();
        TutorialData[] tutorials = (from t in tutorialsData where t.RequireLevel <= LevelHandler.get.Level && !t.Disabled select t).ToArray();
        // Array.Sort is not stable, so among steps with equal Priority the one chosen is not
        // fixed.
        Array.Sort(tutorials, (p1, p2) => p1.Priority.CompareTo(p2.Priority));
        tutorial = tutorials.Length > 0 ? tutorials[0] : null;

        return tutorial;
    }
    
    /// <summary>
    /// Skip tutorial to target level
    /// </summary>
    public void SkipTutorialToLevel(int level)
    {
        // The level test is strict: with level 5, steps requiring levels 1 to 4 are disabled and
        // level-5 steps stay open.
        TutorialData[] tutorials = (from t in tutorialsData where t.RequireLevel < level && !t.Disabled select t).ToArray();
        for (int i = 0; i < tutorials.Length; i++)
        {
            tutorials[i].Disabled = true;
        }
        
        LocalStorageHandler.get.data.Data_Save();
    }

    /// <summary>
    /// Precondition: a step with this ID must exist in tutorialsData, because a failed Find gives
    /// null and serverTutorial is then read. Disables the steps ordered before it and leaves it and
    /// later ones open.
    /// </summary>
    public void SkipTutorialToServerID(string ID)
    {
        var serverTutorial = tutorialsData.Find(b => b.ID == ID);
        
        // Takes every step at or below the target step's level, whether or not it is already
        // disabled.
        TutorialData[] tutorials = (from t in tutorialsData where t.RequireLevel <= serverTutorial.RequireLevel select t).ToArray();
        // Sorts by ID length first, then by string comparison, so numeric IDs sort as numbers: "9"
        // comes before "10", while a plain string sort would put "10" first.
        Array.Sort(tutorials, (p1, p2) => p1.ID.Length != p2.ID.Length ? p1.ID.Length.CompareTo(p2.ID.Length) : p1.ID.CompareTo(p2.ID));
        
        // With IDs "8", "9", "10" and "11" and target "10", steps "8" and "9" are disabled. The
        // loop then stops, leaving "10" and "11" as they were.
        for (int i = 0; i < tutorials.Length; i++)
        {
            if (!tutorials[i].ID.Equals(ID))
                tutorials[i].Disabled = true;
            else
                break;
        }
        
        LocalStorageHandler.get.data.Data_Save();
    }


    /// <summary>
    /// Callback passed to BGClientHandler.TutorialProgress in Tutorial_Stop. It casts the reply to
    /// BGCommand.BGCommandResponse and gives it no further handling.
    /// </summary>
    private void TutorialProgressComplete(object responseData)
    {
        BGCommand.BGCommandResponse response = responseData as BGCommand.BGCommandResponse;
    }
}
