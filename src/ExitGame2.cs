/*
 * Quits the application whenever Exit is called.
 */
using UnityEngine;

public class ExitGame2 : MonoBehaviour {

	public void Exit () {
		Application.Quit();
	}
	
}
