/*
 * Runs a level's acorn-delivery sequence: an intro camera flyover, picking up acorns one at a
 * time, and bringing each to a wizard zone that shows a dialog for the current count. Start hides
 * the power trees, jump pads and thunderball and locks the player until the flyover ends.
 * OnTriggerEnter holds the shared state: canCollect, acornCount and one-shot flags that keep each
 * dialog from showing again. CanSpawnAcornJump plays the wizard's lightning and blast-off, then
 * shows the trees and jump pads again. MoveCamera is the interpolation helper behind the flyover.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AcornCollect : MonoBehaviour
{
    /// <summary>
    /// Matched by reference against the trigger collider; indices 0 to 2 are read directly, so the
    /// array needs at least three entries.
    /// </summary>
    public GameObject[] acorns;
    public GameObject wizardZone;
    public GameObject[] jumpPads;
    /// <summary>
    /// Counts acorns handed in at wizardZone and picks which wizard dialog shows: 0 before any
    /// delivery, then 1, 2 and 3.
    /// </summary>
    private int acornCount = 0;
    /// <summary>
    /// True while the player carries no acorn, so only one acorn can be held at a time; cleared on
    /// pickup and set again on delivery.
    /// </summary>
    private bool canCollect = true;
    private GameObject apple;
    public PlatformerController controller;
    private GameObject redapple;
    public AudioClip keyCollect;
    public GameObject acornParticle;
    private bool canPlaySound1 = true;
    private bool canPlaySound2 = true;
    public AudioClip wizardSound1;
    public AudioClip wizardSound2;
    public GameObject wizardUI;
    public GameObject wizardLabel1;
    public GameObject wizardLabel2;
    public GameObject wizardLabel3;
    public GameObject wizardLabel4;
    public GameObject wizardLabel5;
    public GameObject wizardUIButton;
    private bool canLabel1 = true;
    private bool canLabel2 = true;
    public GameObject[] powerTree;
    /// <summary>
    /// One-shot flag, so the warning dialog appears only for the first acorn touched.
    /// </summary>
    private bool canDisplayWarning = true;
    public GameObject sprite;
    public AudioClip vultaire_Lightning;
    public Transform introCameraStartPoint;
    public Transform introCameraEndPoint;
    private Camera camera1;
    public Camera cameraIntro;
    public GameObject wizardParent;
    public GameObject wizardApple;
    public AudioClip blastOff;
    public GameObject thunderball;
    public GameObject explosion;
    
    public virtual void Awake ()
    {
        // Awake runs before Start, so the intro camera is already at its start point before Start
        // switches cameras.
        camera1 = Camera.mainCamera;
        NGUITools.SetActive(wizardUI, false);
        cameraIntro.transform.position = introCameraStartPoint.position;
    }
    
    public virtual IEnumerator Start ()
    {
        // These objects stay hidden until CanSpawnAcornJump turns them back on.
        thunderball.SetActiveRecursively(false);
        powerTree [0].SetActiveRecursively(false);
        powerTree [1].SetActiveRecursively(false);
        redapple = GameObject.FindWithTag("Player");
        controller = ((PlatformerController)GetComponent(typeof(PlatformerController)));
        controller.enabled = false;
        jumpPads [0].SetActiveRecursively(false);
        jumpPads [1].SetActiveRecursively(false);
        jumpPads [2].SetActiveRecursively(false);
        apple = GameObject.FindWithTag("Parent");
        camera1.enabled = false;
        cameraIntro.enabled = true;
        // Holds at the start point for 3 s; MoveCamera then runs for 6 s while Start waits the
        // same 6 s, so control returns just as the flyover ends.
        yield return new WaitForSeconds(3f);
        Vector3 startPosition = introCameraStartPoint.position;
        Vector3 endPosition = introCameraEndPoint.position;
        StartCoroutine_Auto(MoveCamera(cameraIntro.transform, startPosition, endPosition, 6f));
        yield return new WaitForSeconds(6f);
        camera1.enabled = true;
        cameraIntro.enabled = false;
        controller.enabled = true;
    }
    
    /// <summary>
    /// Written as a coroutine so the wizard dialogs can wait a few seconds before giving control
    /// back.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter ( Collider other  )
    {
        // An acorn is taken only while none is held; setting canCollect to false blocks the other
        // two acorns until delivery.
        if (other.gameObject == acorns [0] && canCollect){
            audio.PlayOneShot(keyCollect);
            acorns [0].SetActiveRecursively(false);
            Instantiate(acornParticle, redapple.transform.position, Quaternion.identity);
            canCollect = false;
        }
        if (other.gameObject == acorns [1] && canCollect){
            audio.PlayOneShot(keyCollect);
            acorns [1].SetActiveRecursively(false);
            Instantiate(acornParticle, redapple.transform.position, Quaternion.identity);
            canCollect = false;
        }
        if (other.gameObject == acorns [2] && canCollect){
            audio.PlayOneShot(keyCollect);
            acorns [2].SetActiveRecursively(false);
            Instantiate(acornParticle, redapple.transform.position, Quaternion.identity);
            canCollect = false;
        }
        // Runs on the first acorn touch whether or not it was collected; a timeScale of 0.0001
        // nearly stops game time, and hiding labels 1 to 4 leaves wizardLabel5 as the only label
        // not hidden.
        if (other.gameObject == acorns [0] && canDisplayWarning || (other.gameObject == acorns [1] && canDisplayWarning || other.gameObject == acorns [2] && canDisplayWarning)){
            canDisplayWarning = false;
            Time.timeScale = 0.0001f;
            NGUITools.SetActive(wizardUI, true);
            NGUITools.SetActive(wizardLabel1, false);
            NGUITools.SetActive(wizardLabel2, false);
            NGUITools.SetActive(wizardLabel3, false);
            NGUITools.SetActive(wizardLabel4, false);
        }
        // The count goes up before the checks below, so the same entry runs the new count's
        // dialog; for example, the first delivery takes acornCount from 0 to 1 and the next block
        // runs.
        if (other.gameObject == wizardZone && !canCollect){
            acornCount ++;
            canCollect = true;
        }
        // First delivery: wizardLabel3 is the only label left on, the volume rises for the speech,
        // and the player is held for 4 s before the volume drops to 0.2 and the UI hides.
        if (other.gameObject == wizardZone && acornCount == 1 && canPlaySound1){
            audio.PlayOneShot(wizardSound1);
            audio.volume = 1f;
            canPlaySound1 = false;
            NGUITools.SetActive(wizardUI, true);
            NGUITools.SetActive(wizardLabel1, false);
            NGUITools.SetActive(wizardLabel2, false);
            NGUITools.SetActive(wizardLabel4, false);
            NGUITools.SetActive(wizardLabel5, false);
            NGUITools.SetActive(wizardUIButton, false);
            NGUITools.SetActive(sprite, false);
            controller.enabled = false;
            controller.movement.isMoving = false;
            yield return new WaitForSeconds(4f);
            controller.enabled = true;
            controller.movement.isMoving = true;
            audio.volume = 0.2f;
            NGUITools.SetActive(wizardUI, false);
        }
        // Second delivery: same steps with wizardLabel4 and a 3 s hold.
        if (other.gameObject == wizardZone && acornCount == 2 && canPlaySound2){
            audio.PlayOneShot(wizardSound2);
            audio.volume = 1f;
            canPlaySound2 = false;
            NGUITools.SetActive(wizardUI, true);
            NGUITools.SetActive(wizardLabel1, false);
            NGUITools.SetActive(wizardLabel2, false);
            NGUITools.SetActive(wizardLabel3, false);
            NGUITools.SetActive(wizardLabel5, false);
            NGUITools.SetActive(wizardUIButton, false);
            NGUITools.SetActive(sprite, false);
            controller.enabled = false;
            controller.movement.isMoving = false;
            yield return new WaitForSeconds(3f);
            controller.enabled = true;
            controller.movement.isMoving = true;
            audio.volume = 0.2f;
            NGUITools.SetActive(wizardUI, false);
        }
        // Entering before any delivery shows wizardLabel1; idle animation speeds are set to 1 /
        // 0.0001 = 10000, so they still play at normal pace in real time while game time is nearly
        // stopped.
        if (other.gameObject == wizardZone && acornCount == 0 && canLabel1){
            canLabel1 = false;
            Time.timeScale = 0.0001f;
            redapple.animation["RedIdle"].speed = 1f / Time.timeScale;
            wizardApple.animation["WizardIdle"].speed = 1f / Time.timeScale;
            NGUITools.SetActive(wizardUI, true);
            NGUITools.SetActive(wizardLabel2, false);
            NGUITools.SetActive(wizardLabel3, false);
            NGUITools.SetActive(wizardLabel4, false);
            NGUITools.SetActive(wizardLabel5, false);
        }
        // After the third delivery, wizardLabel2 shows with time nearly stopped.
        if (other.gameObject == wizardZone && acornCount == 3 && canLabel2){
            canLabel2 = false;
            Time.timeScale = 0.0001f;
            redapple.animation["RedIdle"].speed = 1f / Time.timeScale;
            wizardApple.animation["WizardIdle"].speed = 1f / Time.timeScale;
            NGUITools.SetActive(wizardUI, true);
            NGUITools.SetActive(wizardLabel1, false);
            NGUITools.SetActive(wizardLabel3, false);
            NGUITools.SetActive(wizardLabel4, false);
            NGUITools.SetActive(wizardLabel5, false);
        }
    }
    
    /// <summary>
    /// Holds the player during the lightning cast, lets the thunderball run for 5 s, then explodes,
    /// launches the wizard, gives control back and reveals the trees and jump pads.
    /// </summary>
    public virtual IEnumerator CanSpawnAcornJump ()
    {
        controller.enabled = false;
        controller.movement.isMoving = false;
        audio.PlayOneShot(vultaire_Lightning);
        wizardApple.animation.CrossFade("WizardCast");
        thunderball.SetActiveRecursively(true);
        yield return new WaitForSeconds(5f);
        Instantiate(explosion, wizardParent.transform.position, Quaternion.identity);
        thunderball.SetActiveRecursively(false);
        // The rigidbody's constraints are cleared so the upward force can move it.
        wizardParent.rigidbody.constraints = RigidbodyConstraints.None;
        wizardParent.rigidbody.AddForce(Vector3.up * 10000);
        audio.PlayOneShot(blastOff);
        controller.enabled = true;
        controller.movement.isMoving = true;
        powerTree [0].SetActiveRecursively(true);
        powerTree [1].SetActiveRecursively(true);
        jumpPads [0].SetActiveRecursively(true);
        jumpPads [1].SetActiveRecursively(true);
        jumpPads [2].SetActiveRecursively(true);
        // The wizard stays active for 2 s after launch, then is hidden.
        yield return new WaitForSeconds(2f);
        wizardParent.SetActiveRecursively(false);
    }
    
    /// <summary>
    /// With time = 6, rate is 1/6, so at 60 frames per second i grows by about 0.0028 a frame and
    /// reaches 1 after about 360 frames.
    /// </summary>
    public virtual IEnumerator MoveCamera ( Transform thisTransform , Vector3 startPosition , Vector3 endPosition , float time )
    {
        float i = 0;
        float rate = 1f / time;
        // Vector3.Lerp clamps t to 0..1, so if the last step pushes i past 1, the transform still
        // lands exactly on endPosition.
        while (i < 1f) {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPosition, endPosition, i);
            yield return null;
        }
    }
    
    public virtual void Main ()
    {
    }
}
