using UnityEngine;

/// <summary>
/// Logs while the "fire" button is held.
/// </summary>
public class Test : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if(ButtonInputMgr.GetButtonDown("fire"))
        {
            Debug.Log("按钮被按下");
        }
	}
}
