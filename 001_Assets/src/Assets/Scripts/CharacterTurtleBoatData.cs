/*
 * Fills the boat's settings with fixed defaults: names, the in and out move durations, the visual
 * object type with its animation clip names, and a six-point collision outline. Init sets the
 * names and times and then calls the two sub-initializers. CharacterTurtleBoat reads
 * CharacterObjectType, both move times and CharacterCollisionVectors.
 */
using System;
using System.Collections.Generic;

public class CharacterTurtleBoatData
{
    /// <summary>
    /// Init gives this a fixed name, but CharacterTurtleBoat.GI_Init overwrites it with a GUID.
    /// </summary>
    public string UID;
	
    public string ID;
	
    public string Name;
	
    public string Description;
    
    public int PercentRandom;
    public float RandomTimeStart;
    public float RandomTimeEnd;
	
    public GameObjectType CharacterObjectType;
    
    /// <summary>
    /// Used as tween durations in seconds; Init sets both to 10.
    /// </summary>
    public float CharacterLocalMoveToTime;
    public float CharacterLocalMoveOutTime;
    public List<SerializableVector> CharacterLocalMoveToWaypoints;
    public List<SerializableVector> CharacterLocalMoveOutWaypoints;
    
    public List<SerializableVector> CharacterWorldMoveToWaypoints;
    public List<SerializableVector> CharacterWorldMoveOutWaypoints;

    public List<SerializableVector> CharacterCollisionVectors;

    public void Init()
    {
        UID = "Character Turtle Boat";
        ID = "1";
        Name = UID;
        Description = String.Empty;

        CharacterLocalMoveToTime = 10;
        CharacterLocalMoveOutTime = 10;

        InitGameObjectType();
        InitColliderVectors();
    }

    /// <summary>
    /// Stores the new instance in CharacterObjectType and also returns that same instance. The clip
    /// slots map as follows: walk holds the sail clip played while coming in, work holds the sailed
    /// clip played while leaving, and walkAndEat holds the U-turn clip.
    /// </summary>
    public GameObjectType InitGameObjectType()
    {
        CharacterObjectType = new GameObjectType();
        CharacterObjectType.objectName = "go_special_building_tortuga_boat";
        CharacterObjectType.x = 0;
        CharacterObjectType.y = 0f;
        CharacterObjectType.scaleX = 1f;
        CharacterObjectType.scaleY = 1f;
        CharacterObjectType.idle = "animation_clip_production_building_tortuga_boat_idle";
        CharacterObjectType.work = "animation_clip_production_building_tortuga_boat_sailed";
        CharacterObjectType.walkAndEat = "animation_clip_production_building_tortuga_boat_U-turn";

        CharacterObjectType.walk = "animation_clip_production_building_tortuga_boat_sail";

        return CharacterObjectType;
    }

    /// <summary>
    /// The six points run clockwise around the origin, starting at the upper left, in the boat's
    /// local units.
    /// </summary>
    public void InitColliderVectors()
    {
        SerializableVector cv1 = new SerializableVector();
        cv1.x = -190.0f;
        cv1.y = 196f;

        SerializableVector cv2 = new SerializableVector();
        cv2.x = 57.72f;
        cv2.y = 248;

        SerializableVector cv3 = new SerializableVector();
        cv3.x = 219.17f;
        cv3.y = 166.15f;

        SerializableVector cv4 = new SerializableVector();
        cv4.x = 276.51f;
        cv4.y = -238.45f;

        SerializableVector cv5 = new SerializableVector();
        cv5.x = -70f;
        cv5.y = -305.78f;

        SerializableVector cv6 = new SerializableVector();
        cv6.x = -341.50f;
        cv6.y = -82.86f;

        // A fresh list is made on each call, so calling this again replaces the outline instead of
        // appending to it.
        CharacterCollisionVectors = new List<SerializableVector>();
        CharacterCollisionVectors.Add(cv1);
        CharacterCollisionVectors.Add(cv2);
        CharacterCollisionVectors.Add(cv3);
        CharacterCollisionVectors.Add(cv4);
        CharacterCollisionVectors.Add(cv5);
        CharacterCollisionVectors.Add(cv6);
    }
}
