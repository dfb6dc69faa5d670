/*
 * Handles key pickup and cage opening for a player character that uses BlueController and
 * RedBlueAnimation, in two branches chosen by the red and blue flags. In each branch, touching a
 * "Key"-tagged object hides the key ring, plays sounds, faces cam, and locks control and animation
 * for about two seconds while KeyCollect plays, then hides that key. Touching a cage collider with
 * the key removes the cage, and touching "Finish" disables EnemyDestroyPlayer_Blue. The branches
 * differ only in which object plays KeyCollect and carries the key: "Player" for red, "Player2"
 * for blue. Both share keyCollected.
 */
using System;
using System.Collections;

[Serializable]
public class KeyCage_Blue : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject cage;

	private bool keyCollected;

	private UnityEngine.CharacterController controller;

	private UnityEngine.GameObject redapple;

	private UnityEngine.GameObject blueapple;

	public UnityEngine.Transform cam;

	public UnityEngine.GameObject animatedKey;

	private UnityEngine.GameObject appleParent;

	/// <summary>
	/// red and blue are checked independently. If both are true, the red branch runs first,
	/// including its waits, before the blue branch handles the same hit.
	/// </summary>
	public bool red = true;

	public bool blue;

	public UnityEngine.AudioClip keySound;

	public UnityEngine.AudioClip bashka;

	public UnityEngine.AudioClip cageOpen;

	public UnityEngine.AudioClip greenWoohoo;

	private UnityEngine.GameObject keyRing;

	public virtual void Awake()
	{
		appleParent = UnityEngine.GameObject.FindWithTag("Parent");
		animatedKey.animation.Play("KeySpin");
		controller = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
		cage = UnityEngine.GameObject.FindWithTag("Cage");
		redapple = UnityEngine.GameObject.FindWithTag("Player");
		// This runs whatever the flags say, so a "Player" object with a KeyCollect animation must
		// exist even when only blue is set.
		redapple.animation["KeyCollect"].wrapMode = UnityEngine.WrapMode.Once;
		keyRing = UnityEngine.GameObject.FindWithTag("keyRing");
	}

	public virtual IEnumerator OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
	{
		if (red)
		{
			// The key is matched by tag on the hit object itself, so any object tagged Key is
			// picked up.
			if (hit.gameObject.tag == "Key")
			{
				if (keyRing != null)
				{
				   keyRing.SetActiveRecursively(false);
				}
				keyCollected = true;
				UnityEngine.AudioSource.PlayClipAtPoint(keySound, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 10f));
				this.audio.PlayOneShot(bashka);
				this.transform.LookAt(cam);
				((BlueController) this.GetComponent(typeof(BlueController))).enabled = false;
				((RedBlueAnimation) this.GetComponent(typeof(RedBlueAnimation))).enabled = false;
				redapple.animation.Play("KeyCollect");
				// The key is reparented under the "Parent" object and placed 3 units above the
				// Player object.
				hit.gameObject.transform.parent = appleParent.transform;
				hit.gameObject.transform.position = redapple.transform.position + new UnityEngine.Vector3(0f, 3f, 0f);
				// Rewind, a 0.01 s wait, then Stop leave the spin at its first frame.
				animatedKey.animation.Rewind("KeySpin");
				yield return new UnityEngine.WaitForSeconds(0.01f);
				animatedKey.animation.Stop("KeySpin");
				yield return new UnityEngine.WaitForSeconds(2f);
				((BlueController) this.GetComponent(typeof(BlueController))).enabled = true;
				((RedBlueAnimation) this.GetComponent(typeof(RedBlueAnimation))).enabled = true;
				hit.gameObject.SetActiveRecursively(false);
			}
			if (hit.gameObject.tag == "cageCollider" && keyCollected)
			{
				// The cage collider is ignored for 0.25 s around deactivating the cage. Clearing
				// keyCollected makes the next cage need a new key.
				UnityEngine.Physics.IgnoreCollision(hit.collider, this.collider);
				UnityEngine.AudioSource.PlayClipAtPoint(cageOpen, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
				cage.SetActiveRecursively(false);
				yield return new UnityEngine.WaitForSeconds(0.25f);
				UnityEngine.Physics.IgnoreCollision(hit.collider, this.collider, false);
				keyCollected = false;
				UnityEngine.AudioSource.PlayClipAtPoint(greenWoohoo, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 10f));
			}
			if (hit.gameObject.tag == "Finish")
			{
				((EnemyDestroyPlayer_Blue) this.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = false;
			}
		}
		if (blue)
		{
			// Player2 is looked up again on every hit that reaches this branch.
			blueapple = UnityEngine.GameObject.FindWithTag("Player2");
			if (hit.gameObject.tag == "Key")
			{
				if (keyRing != null)
				{
				   keyRing.SetActiveRecursively(false);
				}
				keyCollected = true;
				UnityEngine.AudioSource.PlayClipAtPoint(keySound, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 10f));
				this.audio.PlayOneShot(bashka);
				this.transform.LookAt(cam);
				((BlueController) this.GetComponent(typeof(BlueController))).enabled = false;
				((RedBlueAnimation) this.GetComponent(typeof(RedBlueAnimation))).enabled = false;
				// These are the same steps as the red branch, but the Player2 object plays
				// KeyCollect and the key is placed 3 units above it.
				blueapple.animation.Play("KeyCollect");
				hit.gameObject.transform.parent = appleParent.transform;
				hit.gameObject.transform.position = blueapple.transform.position + new UnityEngine.Vector3(0f, 3f, 0f);
				animatedKey.animation.Rewind("KeySpin");
				yield return new UnityEngine.WaitForSeconds(0.01f);
				animatedKey.animation.Stop("KeySpin");
				yield return new UnityEngine.WaitForSeconds(2f);
				((BlueController) this.GetComponent(typeof(BlueController))).enabled = true;
				((RedBlueAnimation) this.GetComponent(typeof(RedBlueAnimation))).enabled = true;
				hit.gameObject.SetActiveRecursively(false);
			}
			if (hit.gameObject.tag == "cageCollider" && keyCollected)
			{
				UnityEngine.Physics.IgnoreCollision(hit.collider, this.collider);
				UnityEngine.AudioSource.PlayClipAtPoint(cageOpen, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
				cage.SetActiveRecursively(false);
				yield return new UnityEngine.WaitForSeconds(0.25f);
				UnityEngine.Physics.IgnoreCollision(hit.collider, this.collider, false);
				keyCollected = false;
				// This is the same cage handling as the red branch, and it uses the same
				// keyCollected flag.
				UnityEngine.AudioSource.PlayClipAtPoint(greenWoohoo, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 10f));
			}
			if (hit.gameObject.tag == "Finish")
			{
				((EnemyDestroyPlayer_Blue) this.GetComponent(typeof(EnemyDestroyPlayer_Blue))).enabled = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
