/*
 * Handles a stomp on a bat for a player carrying DashVampireController and
 * Dash_EnemyDestroyPlayer_Vampire. It spawns StarParticles or RedStarParticles depending on which
 * of the controller's privalin1 and privalin2 is active. The bat and all its children are
 * deactivated rather than destroyed, so the bat object stays in the scene.
 */
using System;

[System.Serializable]
public class BatDeathTrigger_DashVampire : UnityEngine.MonoBehaviour
{
    public float jumpHeight = 5F;
    
    public UnityEngine.Transform StarParticles;
    
    public UnityEngine.Transform RedStarParticles;
    
    public UnityEngine.GameObject bat;
    
    public UnityEngine.AudioClip wormHit;
    
    public UnityEngine.AudioClip enemyPop;
    
    private UnityEngine.GameObject apple;
    
    /// <summary>
    /// Found on the Parent-tagged object in Start. It is null if that object lacks the component,
    /// which skips the hit sound and SuperJump.
    /// </summary>
    private DashVampireController controller;
    
    private BatPatrol batPatrol;
    
    private Dash_EnemyDestroyPlayer_Vampire enemyDestroyPlayer;
    
    public virtual void Start()
    {
        this.apple = UnityEngine.GameObject.FindWithTag("Parent");
        this.controller = ((DashVampireController)(this.apple.GetComponent(typeof(DashVampireController))));
        this.batPatrol = ((BatPatrol)(this.bat.GetComponent(typeof(BatPatrol))));
        this.enemyDestroyPlayer = ((Dash_EnemyDestroyPlayer_Vampire)(this.apple.GetComponent(typeof(Dash_EnemyDestroyPlayer_Vampire))));
    }
    
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        // Only the Parent-tagged object cached in Start triggers the kill.
        if ((col.gameObject.gameObject == this.apple))
        {
            if ((this.controller != null))
            {
                ((UnityEngine.AudioSource)(this.bat.GetComponent(typeof(UnityEngine.AudioSource)))).enabled = false;
                UnityEngine.AudioSource.PlayClipAtPoint(wormHit, (UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5)));
                // jumpHeight, 5 by default, goes straight to SuperJump.
                this.controller.SuperJump(jumpHeight);
            }
            this.bat.animation.Stop("batWingFlap");
            this.batPatrol.enabled = false;
            this.enemyDestroyPlayer.enabled = false;
            UnityEngine.AudioSource.PlayClipAtPoint(enemyPop, (UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5)));
            // The star colour follows whichever of privalin1 or privalin2 is active; with neither
            // active, or without the controller, no stars appear.
            if ((this.controller != null) && this.controller.privalin1.active)
            {
                UnityEngine.Object.Instantiate(this.StarParticles, (this.bat.transform.position + new UnityEngine.Vector3(0, 2, 0)), this.StarParticles.transform.rotation);
            }
            else
            {
                if ((this.controller != null) && this.controller.privalin2.active)
                {
                    UnityEngine.Object.Instantiate(this.RedStarParticles, (this.bat.transform.position + new UnityEngine.Vector3(0, 2, 0)), this.RedStarParticles.transform.rotation);
                }
            }
            // Turns off the bat and every child, which also stops their components and colliders.
            this.bat.SetActiveRecursively(false);
            // Ends enabled after being disabled earlier in this same call.
            this.enemyDestroyPlayer.enabled = true;
        }
    }
    
    public virtual void Main()
    {
    }
}
