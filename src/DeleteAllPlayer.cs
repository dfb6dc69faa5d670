/*
 * Wipes every saved PlayerPrefs key once, when this component starts.
 */
using UnityEngine;

public class DeleteAllPlayer : MonoBehaviour
{
	void Start ()
	{
		PlayerPrefs.DeleteAll ();
	}

	void Update ()
	{
	
	}
}
