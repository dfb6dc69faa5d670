/*
 * Animates two tagged characters from this object's VampireController. Start loops the Player
 * object's clips and scales its Moving clip by walkAnimationSpeedModifier. Each Update cross-fades
 * Player to RedIdle when red is set and the controller is still, or starts SpeedUp when it moves.
 * When vampire is set, it starts VampAnimation for the Player2 object.
 */
using UnityEngine;
using Boo.Lang;
using System.Collections;

[System.Serializable]
public class RedVampireAnimation : MonoBehaviour
{
	public float walkAnimationSpeedModifier = 1.5f;
	private GameObject apple;
	private GameObject vampireapple;
	public bool red = true;
	public bool vampire;
	public bool bloodGulp;
	private bool jumping;

	// Use this for initialization
	public void Start ()
	{
		apple = GameObject.FindWithTag("Player");
		apple.animation.Stop();
		apple.animation.wrapMode = WrapMode.Loop;
		AnimationState state = apple.animation["Moving"];
		// With the default modifier of 1.5, a Moving speed of 1 becomes 1.5; this multiply runs
		// only once, here.
		state.speed = state.speed * walkAnimationSpeedModifier;
	
	}
	
	// Update is called once per frame
	public void Update ()
	{
		// Update expects a VampireController here, because controller.movement is read with no
		// null check.
		VampireController controller = GetComponent(typeof(VampireController)) as VampireController;
		if(red){
			if(controller.movement.isMoving){
				StartCoroutine_Auto(SpeedUp());
			}else{
				apple.animation.CrossFade("RedIdle", 0.5f);
			}
		}
		if(vampire){
			StartCoroutine_Auto(VampAnimation());
		}
	}
	
	public IEnumerator VampAnimation ()
	{
		VampireController controller = GetComponent(typeof(VampireController)) as VampireController;
		vampireapple = GameObject.FindWithTag("Player2");
		vampireapple.animation.wrapMode = WrapMode.Loop;
		// These three clips play once while every other Player2 clip loops.
		vampireapple.animation["VampireHit"].wrapMode = WrapMode.Once;
		vampireapple.animation["AppleCollect"].wrapMode = WrapMode.Once;
		vampireapple.animation["BloodCollect"].wrapMode = WrapMode.Once;
		
		if(controller.IsMoving())
			vampireapple.animation.CrossFade("VampireFlight");
		else vampireapple.animation.CrossFade("VampireIdle");
		
		// BloodCollect plays, and the main camera's CameraScrolling distance drops to 10 for one
		// second before going back to 25.
		if(bloodGulp){
			vampireapple.animation.Play("BloodCollect");
			(Camera.main.GetComponent(typeof(CameraScrolling)) as CameraScrolling).distance = 10;
			yield return new WaitForSeconds(1);
			(Camera.main.GetComponent(typeof(CameraScrolling)) as CameraScrolling).distance = 25;
			// bloodGulp stays true during the wait, so VampAnimation calls made in those frames
			// see it too.
			bloodGulp = false;
		}
	}

	/// <summary>
	/// Cross-fades Player into Moving, then sets the modifier to 0.5, to 1 after half a second, and
	/// to 1.5 after another half second.
	/// </summary>
	public IEnumerator SpeedUp ()
	{
		apple.animation.CrossFade("Moving");
		walkAnimationSpeedModifier = .5f;
		yield return new WaitForSeconds (.5f);
		walkAnimationSpeedModifier = 1;
		yield return new WaitForSeconds (.5f);
		walkAnimationSpeedModifier = 1.5f;
	}
}
