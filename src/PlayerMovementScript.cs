/*
 * Sets the player's Rigidbody velocity on each physics step from the active scene manager's
 * on-screen joystick, falling back to the WASD keys. It then picks the walk animations and
 * footstep sound from the resulting velocity. The NavMeshAgent is switched off at start; while
 * something else has it enabled, its velocity only drives the animations. Velocity is zeroed when
 * the player is dead or stunned, or when the menu status lacks Play.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(PlayerScript))]
public class PlayerMovementScript : MonoBehaviour
{
    PlayerScript player;
    Rigidbody playerRigid;
    [SerializeField]
    float speed = 2.5f;

    void Start()
    {
        player = GetComponent<PlayerScript>();
        playerRigid = GetComponent<Rigidbody>();

        // With rotation off the agent never turns the character, and starting it disabled lets the
        // Rigidbody path run.
        GetComponent<UnityEngine.AI.NavMeshAgent>().updateRotation = false;
        GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
    }

    void FixedUpdate()
    {
        //Movement        
        if(player.Status != "Dead")
        {
            // When neither manager exists these defaults apply: status Play and a zero joystick,
            // so only the keys move the player.
            string menuStatus = "Play";
            Vector3 Drag_Pos = new Vector3();
            Vector3 Start_Pos = new Vector3();
            int movementRange = 0;
            

            if(InGameManager.manager != null)
            {
                menuStatus = InGameManager.manager.MenuStatus;
                Drag_Pos = InGameManager.manager.UIManager.AnalogJoystick.M_DragPos;
                movementRange = InGameManager.manager.UIManager.AnalogJoystick.MovementRange;
                Start_Pos = InGameManager.manager.UIManager.AnalogJoystick.M_StartPos;
            }
            else if(MainBuildingManager.manager != null)
            {
                menuStatus = MainBuildingManager.manager.MenuStatus;
                Drag_Pos = MainBuildingManager.manager.UIManager.AnalogJoystick.M_DragPos;
                movementRange = MainBuildingManager.manager.UIManager.AnalogJoystick.MovementRange;
                Start_Pos = MainBuildingManager.manager.UIManager.AnalogJoystick.M_StartPos;
            }

            if(GetComponent<UnityEngine.AI.NavMeshAgent>().isActiveAndEnabled == true)
            {
                // Agent velocity is doubled before the thresholds in PlayAnimation are applied.
                PlayAnimation(GetComponent<UnityEngine.AI.NavMeshAgent>().velocity * 2);
            }
            else if(menuStatus.Contains("Play"))
            {
                if(!player.StatusAilments.Contains("Stun"))
                {
                    Vector3 moveVec = new Vector3(Input.GetAxisRaw("Horizontal"), 0, Input.GetAxisRaw("Vertical")).normalized * speed;

                    // An axis whose knob is at its start position counts as zero; otherwise the
                    // range is subtracted, so a drag x of 150 with range 100 gives 50.
                    if(Drag_Pos.x == Start_Pos.x)
                        Drag_Pos.x = 0;
                    else
                        Drag_Pos.x -= movementRange;
                    
                    if(Drag_Pos.y == Start_Pos.y)
                        Drag_Pos.y = 0;
                    else
                        Drag_Pos.y -= movementRange; 
                        
                    // Normalizing gives full speed for any drag distance, and the joystick's y
                    // axis maps to world z.
                    Drag_Pos = Drag_Pos.normalized * speed;
                    moveVec = new Vector3(Drag_Pos.x, 0, Drag_Pos.y);

                    Vector3 moveVecMobile = new Vector3();
                    // S beats W and D beats A when both are held; diagonals are not normalized, so
                    // they reach about 1.41 times speed.
                    if (Input.GetKey (KeyCode.S)) 
                    {
                        moveVecMobile.z -= speed;
                    } 
                    else if (Input.GetKey (KeyCode.W)) 
                    {
                        moveVecMobile.z += speed;
                    }

                    if (Input.GetKey (KeyCode.D)) 
                    {
                        moveVecMobile.x += speed;
                    } 
                    else if(Input.GetKey (KeyCode.A)) 
                    {
                        moveVecMobile.x -= speed;
                    }

                    // Keys are used only when the joystick gives exactly zero, so any joystick
                    // input overrides them.
                    if(moveVec == new Vector3())
                        moveVec = moveVecMobile;

                    playerRigid.velocity = moveVec;

                    if(player.CharacterInfo.PlayerClass == "Swordman")
                        player.SetPlayerAngle();
                }
                else if(player.StatusAilments.Contains("Stun"))
                {
                    // The Vector2 converts to a Vector3 with zero z, which stops all motion.
                    playerRigid.velocity = new Vector2();
                }

                PlayAnimation(playerRigid.velocity);
            }
            else
            {
                playerRigid.velocity = new Vector2();
                PlayAnimation(playerRigid.velocity);
            }
        }
        else
        {
            playerRigid.velocity = new Vector2();
            PlayAnimation(playerRigid.velocity);
        }
        
    }

    /// <summary>
    /// Any positive z plays MoveBackward and any negative z plays MoveForward, but x must exceed 1
    /// in size to count as a sideways move; for example, velocity (0.8, 0, 0) plays Idle.
    /// </summary>
    private void PlayAnimation(Vector3 _moveVec)
    {
        bool isHorizontalMove = false;
        bool isVerticalMove = false;

        if(_moveVec.z > 0)
        {
            isVerticalMove= true;
            player.CharacterAnimation("MoveBackward");
        }
        else if(_moveVec.z < 0)
        {
            isVerticalMove = true;
            player.CharacterAnimation("MoveForward");
        }
        
        if (_moveVec.x < -1.0f)
        {
            isHorizontalMove = true;
            player.CharacterAnimation("MoveLeft");
        }
        else if (_moveVec.x > 1.0f)
        {
            isHorizontalMove = true;
            player.CharacterAnimation("MoveRight");
        }
        
        if(!isHorizontalMove && !isVerticalMove)
        {
            player.CharacterAnimation("Idle");
        }

        // NotMoveHorizontal is sent whenever there is no sideways move, and NotMoveVertical only
        // when there is a sideways move without a vertical one.
        if(!isHorizontalMove)
        {
            player.CharacterAnimation("NotMoveHorizontal");
        }
        else if(!isVerticalMove)
        {
            player.CharacterAnimation("NotMoveVertical");
        }

        // Footsteps follow the same flags, so sideways drift below the threshold makes no sound.
        AudioScript.audio.PlayFootstepSound(isHorizontalMove || isVerticalMove);
    }
}
