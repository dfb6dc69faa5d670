/*
 * Kills a bat when the Parent-tagged player enters this trigger. If the player has a
 * CamoController, the bat's AudioSource is disabled, a hit sound plays and SuperJump bounces the
 * player. The bat's wing-flap animation and BatPatrol then stop, a pop sound plays, stars spawn
 * two units above the bat and the bat is destroyed.
 */
using System;

[System.Serializable]
public class BatDeathTrigger_Camo : UnityEngine.MonoBehaviour
{
    public float jumpHeight = 5F;
    
    public UnityEngine.Transform StarParticles;
    
    public UnityEngine.GameObject bat;
    
    public UnityEngine.AudioClip wormHit;
    
    public UnityEngine.AudioClip enemyPop;
    
    public CamoController controller;
    private UnityEngine.GameObject apple;
    
    public EnemyDestroyPlayer_Camo enemyDestroyPlayer;
    
    public BatPatrol batPatrol;
    
    public virtual void Start()
    {
        this.apple = UnityEngine.GameObject.FindWithTag("Parent");
        this.controller = ((CamoController)(this.apple.GetComponent(typeof(CamoController))));
        this.enemyDestroyPlayer = ((EnemyDestroyPlayer_Camo)(this.apple.GetComponent(typeof(EnemyDestroyPlayer_Camo))));
        this.batPatrol = ((BatPatrol)(this.bat.GetComponent(typeof(BatPatrol))));
    }
    
    public virtual void OnTriggerEnter(UnityEngine.Collider col)
    {
        // Compares with the object cached in Start, so any other collider entering the trigger is
        // ignored.
        if ((col.gameObject.gameObject == this.apple))
        {
            // A missing CamoController skips only the sound muting, hit sound and jump. The rest
            // of the kill still runs.
            if ((this.controller != null))
            {
                ((UnityEngine.AudioSource)(this.bat.GetComponent(typeof(UnityEngine.AudioSource)))).enabled = false;
                // Plays at the main camera's position moved 5 units along world z.
                UnityEngine.AudioSource.PlayClipAtPoint(wormHit, (UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5)));
                this.controller.SuperJump(jumpHeight);
            }
            this.bat.animation.Stop("batWingFlap");
            this.batPatrol.enabled = false;
            // Disabled here and enabled again at the end of the same call, so it is enabled once
            // the call returns.
            this.enemyDestroyPlayer.enabled = false;
            UnityEngine.AudioSource.PlayClipAtPoint(enemyPop, (UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0, 0, 5)));
            UnityEngine.Object.Instantiate(this.StarParticles, (this.bat.transform.position + new UnityEngine.Vector3(0, 2, 0)), this.StarParticles.transform.rotation);
            UnityEngine.Object.Destroy(this.bat);
            this.enemyDestroyPlayer.enabled = true;
        }
    }
    
    public virtual void Main()
    {
    }
}
