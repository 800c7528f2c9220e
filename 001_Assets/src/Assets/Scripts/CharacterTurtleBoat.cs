/*
 * Runs a boat character through a repeating cycle: sailing in, turning, waiting at the dock,
 * sailing out, then hidden. GI_Init builds stateActions, which maps each TURTLE_STATE to its
 * handler, and loads the visual object, view tool, animations and collider that the handlers use,
 * so it must run before RunAction. RunAction calls the handler for the current state, and each
 * handler queues the following state in nextState. When a move tween or the turn animation
 * finishes, nextState is copied into state and RunAction is called again, which chains the states
 * without a per-frame loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class CharacterTurtleBoat : MonoBehaviour
{
    #region VARIABLES
    
    
    public GameObject characterRoot;
    public GameObject characterObject;
    public GameObject characterObjectParent;
    /// <summary>
    /// Added to characterObject by GI_Init_ViewTool; the color and depth setters go through it.
    /// </summary>
    public ViewTool CharacterObjectViewTool;
    
    public CharacterTurtleBoatData data;
    /// <summary>
    /// Set by GI_Object_Load; the animation methods read their clip names from it.
    /// </summary>
    public GameObjectType characterCurrentObjectType;

    public delegate void StateAction();
    /// <summary>
    /// Indexed by (int)TURTLE_STATE and stays null until GI_Init, so calling RunAction before that
    /// throws NullReferenceException.
    /// </summary>
    public StateAction[] stateActions;

    /// <summary>
    /// The order of these values matters because each one is an index into the five-slot
    /// stateActions array.
    /// </summary>
    public enum TURTLE_STATE
    {
        IDLE, COMING_IN, TURN, COMING_OUT, OFF,
    }
    
    public TURTLE_STATE state;
    /// <summary>
    /// Handlers write this; Character_Move_OnComplete and WaitTurn copy it into state before they
    /// dispatch again.
    /// </summary>
    public TURTLE_STATE nextState;

    /// <summary>
    /// True from Character_Move until the tween completes, so a repeated Coming_In or Coming_Out
    /// call cannot start a second tween.
    /// </summary>
    public bool moving;
    /// <summary>
    /// Passed to HOTween as the tween Id, so the running move can be found by this string.
    /// </summary>
    public string characterMoveAnimationID = "asdasdw5345";
    
    #endregion
    
    #region INPUT

    public void OnClick()
    {
        // Clicks do nothing unless the boat is docked (IDLE) and the player's level is at least
        // 14.
        if (state == TURTLE_STATE.IDLE)
        {
            if (LevelHandler.get.Level >= 14)
            {
                UITortugaBoat.get.UI_DoVisible();
            }
        }
        
    }

    public void OnPress(bool pressed)
    {
        // Tints gray while the boat is pressed and back to white when it is released.
        if (pressed)
        {
            GI_Object_SetColor(Color.gray);
        }
        else
        {
            GI_Object_SetColor(Color.white);
        }
    }

    #endregion
    
    public void RunAction()
    {
        // No bounds check, so state must hold one of the five enum values.
        stateActions[(int)state].Invoke();
    }

    /// <summary>
    /// Snaps the boat to the dock point (1644, 2709), which is where the Coming_In path ends and
    /// the Coming_Out path starts, and clears speedUp. It only queues COMING_OUT and does not
    /// advance by itself.
    /// </summary>
    public void Idle()
    {
        state = TURTLE_STATE.IDLE;
        
        gameObject.SetActive(true);
        UITortugaBoat.get.turtleArrived = true;
        UITortugaBoat.get.speedUp = false;
        characterRoot.transform.localPosition = new Vector3(1644, 2709, 0);
        nextState = TURTLE_STATE.COMING_OUT;
        
        GI_Animation_Idle();
    }

    public void Coming_In()
    {
        if (!moving)
        {
            gameObject.SetActive(true);
            // The path starts at (3000, 2117), the point where the handler spawns the boat, and
            // ends at the dock.
            Vector3[] target = new Vector3[] {new Vector3(3000, 2117, 0), new Vector3(1644, 2709, 0)};
            nextState = TURTLE_STATE.TURN;

            GI_Animation_Walk();
            Character_Move(target, data.CharacterLocalMoveToTime);
        }
    }

    /// <summary>
    /// Reverses the Coming_In path over CharacterLocalMoveOutTime; when the tween completes, OFF
    /// runs.
    /// </summary>
    public void Coming_Out()
    {
        if (!moving)
        {
            UITortugaBoat.get.turtleArrived = false;
            GI_Animation_Sail();
            Vector3[] target = new Vector3[] {new Vector3(1644, 2709, 0), new Vector3(3000, 2117, 0)};
            nextState = TURTLE_STATE.OFF;
            Character_Move(target, data.CharacterLocalMoveOutTime);
        }
    }

    /// <summary>
    /// Sets state straight to COMING_IN without a tween. If speedUp is set, it dispatches at once
    /// and the boat re-enters right away; otherwise it waits hidden.
    /// </summary>
    public void OFF()
    {
        gameObject.SetActive(false);
        nextState = TURTLE_STATE.COMING_IN;
        state = nextState;
        if (UITortugaBoat.get.speedUp)
        {
            RunAction();
        }
    }

    public void Turn()
    {
        nextState = TURTLE_STATE.IDLE;
        GI_Animation_Turn();
    }


    public void GI_Init()
    {
        // Replaces the fixed UID that CharacterTurtleBoatData.Init set with a new GUID for this
        // instance.
        data.UID = Guid.NewGuid().ToString();
        GI_Object_Load(data.CharacterObjectType);

        stateActions = new StateAction[5];
        stateActions[(int)TURTLE_STATE.IDLE] = Idle;
        stateActions[(int)TURTLE_STATE.COMING_IN] = Coming_In;
        stateActions[(int)TURTLE_STATE.TURN] = Turn;
        stateActions[(int)TURTLE_STATE.COMING_OUT] = Coming_Out;
        stateActions[(int)TURTLE_STATE.OFF] = OFF;
    }

    public void GI_Animation_Idle()
    {
        AnimationHandler.get.Play(characterObject, characterCurrentObjectType.idle, 0);
    }
    
    public void GI_Animation_Walk()
    {
        AnimationHandler.get.Play(characterObject, characterCurrentObjectType.walk, 0);
    }
    
    public void GI_Animation_Sail()
    {
        AnimationHandler.get.Play(characterObject, characterCurrentObjectType.work,
            0);
    }
    
    /// <summary>
    /// The walkAndEat slot holds the U-turn clip. Starting at normalizedTime 1 with speed -1 plays
    /// that clip backwards from its end.
    /// </summary>
    public void GI_Animation_Turn()
    {
        Animation anim = characterObject.GetComponent<Animation>();
        anim[characterCurrentObjectType.walkAndEat].normalizedTime = 1f;
        anim[characterCurrentObjectType.walkAndEat].speed = -1f;
        
        anim.Play(characterCurrentObjectType.walkAndEat);
        
        StartCoroutine(WaitTurn());
    }

    
    private IEnumerator WaitTurn()
    {
        Animation anim = characterObject.GetComponent<Animation>();
        // Waits the clip's length in seconds, which a reverse play at speed -1 also takes, and
        // then promotes IDLE and runs Idle.
        yield return new WaitForSeconds(anim[characterCurrentObjectType.walkAndEat].length);
        
        state = nextState;
        RunAction();
    }


    public void GI_Object_Load(GameObjectType objectType)
    {
        characterCurrentObjectType = objectType;

        // Order matters: the ViewTool needs characterObject, and SetDepth needs the ViewTool.
        characterObject = GOM.InstantiatePoolObjectLocal(characterRoot, objectType.Vector, objectType.ScaleVector,
            objectType.objectName);

        GI_Init_ViewTool();
        GI_Object_SetDepth(900);
        GI_Animation_Init();
        
        Character_SetCollision();
    }

    public void GI_Init_ViewTool()
    {
        CharacterObjectViewTool = characterObject.AddComponent<ViewTool>();
        CharacterObjectViewTool.Initialization(false, 0);
    }

    /// <summary>
    /// Empty; the int overload below is the one GI_Object_Load calls.
    /// </summary>
    public void GI_Object_SetDepth()
    {
    }

    public void Character_SetCollision()
    {
        // The collider goes on characterRoot, the same transform that the move tween moves.
        GOM.CreateAndAddPolygonCollider(characterRoot, GOM.SerializableVectorToVector(data.CharacterCollisionVectors));
    }

    public void GI_Object_SetColor(Color CharacterColor)
    {
        CharacterObjectViewTool.SetColor(CharacterColor);
    }

    public void GI_Object_SetDepth(int CharcaterDepth)
    {
        CharacterObjectViewTool.SetDepth(CharcaterDepth);
    }

    public void GI_Destroy()
    {
        Destroy(transform.gameObject);
    }

    public void GI_Animation_Init()
    {
        AnimationHandler.get.Add(characterObject);
    }


    /// <summary>
    /// The second argument is a duration in seconds, not a speed. The method snaps to the first
    /// point and then moves linearly through all the points. For example, Coming_In with a time of
    /// 10 covers (3000, 2117) to (1644, 2709) at a constant rate over 10 s.
    /// </summary>
    public void Character_Move(Vector3[] characterTargetLocalPosition, float characerMoveSpeedTime)
    {
        moving = true;
        characterRoot.transform.localPosition = characterTargetLocalPosition[0];
        HOTween.To(characterRoot.transform, characerMoveSpeedTime, new TweenParms().Prop("localPosition", 
            new PlugVector3Path(characterTargetLocalPosition, PathType.Linear))
            .Id(characterMoveAnimationID)
            .OnComplete(Character_Move_OnComplete)
            .Ease(EaseType.Linear).OnUpdate(Character_Move_OnUpdate));
    }

    public void Character_Move_OnComplete()
    {
        // moving is cleared before dispatching; otherwise a following Coming_In or Coming_Out
        // would see moving as true and do nothing.
        moving = false;
        state = nextState;
        RunAction();
    }

    public void Character_Move_OnUpdate()
    {
    }
}
