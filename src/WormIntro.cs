/*
 * Plays a timed intro: patrol stays off while the looping KingMove animation runs. After 13
 * seconds audio starts and patrol resumes, and 10 seconds later the object deactivates.
 */
using UnityEngine;
using System.Collections;

public class WormIntro : MonoBehaviour {
	
	
	public WormIntro (){
	}
	
	public virtual IEnumerator Start (){
	
		(( WormPatrol) this.GetComponent(typeof(WormPatrol))).enabled = false;
		
		this.animation["KingMove"].wrapMode =  WrapMode.Loop;
		
		this.animation.Play();
		
		yield return new WaitForSeconds(13);
		
		this.audio.Play();
		
		(( WormPatrol) this.GetComponent(typeof(WormPatrol))).enabled = true;
		
		yield return new WaitForSeconds(10);
		
		this.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void Main (){
	}
}
