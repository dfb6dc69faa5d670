/*
 * Handles key pickup and cage opening for the player character this sits on. Touching the key
 * hides the key ring, plays sounds and turns the player toward cam. RedController and RedAnimation
 * are locked for about two seconds while KeyCollect plays, then the key is hidden. Touching a cage
 * collider while holding the key removes the cage and clears the key. Touching a "Finish" object
 * turns off EnemyDestroyPlayer. Awake needs objects tagged Parent, Cage, Player and Key, and the
 * Player needs a KeyCollect animation.
 */
using System;
using System.Collections;

[Serializable]
public class KeyCage : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject cage;

	private bool keyCollected;

	private UnityEngine.CharacterController controller;

	private UnityEngine.GameObject redapple;

	public UnityEngine.Transform cam;

	public UnityEngine.GameObject animatedKey;

	private UnityEngine.GameObject appleParent;

	public UnityEngine.AudioClip keySound;

	public UnityEngine.AudioClip bashka;

	public UnityEngine.AudioClip cageOpen;

	public UnityEngine.AudioClip hoorah;

	private UnityEngine.GameObject keyRing;

	private UnityEngine.GameObject key;

	public virtual void Awake()
	{
		appleParent = UnityEngine.GameObject.FindWithTag("Parent");
		animatedKey.animation.Play("KeySpin");
		controller = (UnityEngine.CharacterController)this.GetComponent(typeof(UnityEngine.CharacterController));
		cage = UnityEngine.GameObject.FindWithTag("Cage");
		redapple = UnityEngine.GameObject.FindWithTag("Player");
		// WrapMode.Once makes KeyCollect play a single time and then stop.
		redapple.animation["KeyCollect"].wrapMode = UnityEngine.WrapMode.Once;
		keyRing = UnityEngine.GameObject.FindWithTag("keyRing");
		key = UnityEngine.GameObject.FindWithTag("Key");
	}

	public virtual IEnumerator OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
	{
		if (hit.gameObject == key)
		{
			if (keyRing != null)
			{
				keyRing.SetActiveRecursively(false);
			}
			// This is set before the waits, so a cage touched during the two-second key animation
			// already opens.
			keyCollected = true;
			UnityEngine.AudioSource.PlayClipAtPoint(keySound, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 10f));
			this.audio.PlayOneShot(bashka);
			this.transform.LookAt(cam);
			((RedController) this.GetComponent(typeof(RedController))).enabled = false;
			((RedAnimation) this.GetComponent(typeof(RedAnimation))).enabled = false;
			redapple.animation.Play("KeyCollect");
			// The key is reparented under the "Parent" object and placed 3 units above the Player
			// object.
			key.transform.parent = appleParent.transform;
			key.transform.position = redapple.transform.position + new UnityEngine.Vector3(0f, 3f, 0f);
			// Rewind, a 0.01 s wait, then Stop leave the key's spin at its first frame.
			animatedKey.animation.Rewind("KeySpin");
			yield return new UnityEngine.WaitForSeconds(0.01f);
			animatedKey.animation.Stop("KeySpin");
			yield return new UnityEngine.WaitForSeconds(2f);
			((RedController) this.GetComponent(typeof(RedController))).enabled = true;
			((RedAnimation) this.GetComponent(typeof(RedAnimation))).enabled = true;
			key.SetActiveRecursively(false);
		}
		if (hit.gameObject.tag == "cageCollider" && keyCollected)
		{
			// Collision with the cage collider is off for 0.25 s while the cage is deactivated,
			// then restored. Clearing keyCollected means another cage needs another key.
			UnityEngine.Physics.IgnoreCollision(hit.collider, this.collider);
			UnityEngine.AudioSource.PlayClipAtPoint(cageOpen, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 5f));
			cage.SetActiveRecursively(false);
			yield return new UnityEngine.WaitForSeconds(0.25f);
			UnityEngine.Physics.IgnoreCollision(hit.collider, this.collider, false);
			keyCollected = false;
			UnityEngine.AudioSource.PlayClipAtPoint(hoorah, UnityEngine.Camera.main.transform.position + new UnityEngine.Vector3(0f, 0f, 10f));
		}
		if (hit.gameObject.tag == "Finish")
		{
		    ((EnemyDestroyPlayer) this.GetComponent(typeof(EnemyDestroyPlayer))).enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
