/*
 * Spawns the turtle boat. Initialization makes default data, and CreateCharacter creates an object
 * named "CharacterTurtleBoat" under characterRoot at (3000, 2117), the start of the boat's entry
 * path. It then attaches CharacterTurtleBoat, hands it the data and its own object as root, and
 * runs GI_Init.
 */
using UnityEngine;

public class CharacterTurtleBoatHandler : MonoBehaviour
{
    public static CharacterTurtleBoatHandler get
    {
        get { return Singleton<CharacterTurtleBoatHandler>.Instance; }
    }

    public CharacterTurtleBoat turtleBoat;
    
    public GameObject characterObject;
    public GameObject characterRoot;

    public void Initialization()
    {
        CharacterTurtleBoatData turtleBoatData = new CharacterTurtleBoatData();
        turtleBoatData.Init();
        CreateCharacter(turtleBoatData);
    }

    public void CreateCharacter(CharacterTurtleBoatData turtleBoatData)
    {
        Vector3 tPos = new Vector3(3000, 2117, 0);
        characterObject = GOM.CreateObjectLocal(characterRoot, tPos, Vector3.one, "CharacterTurtleBoat");
        CharacterTurtleBoat crtBoat = characterObject.AddComponent<CharacterTurtleBoat>();
        crtBoat.data = turtleBoatData;
        // The new object becomes the boat's root, so the move tweens and the collider act on this
        // object and not on the handler's characterRoot.
        crtBoat.characterRoot = characterObject;
        turtleBoat = crtBoat;
        turtleBoat.GI_Init();
    }
}
