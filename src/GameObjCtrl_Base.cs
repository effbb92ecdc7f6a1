/*
 * Two empty virtual hooks for subclasses to override.
 */
using UnityEngine;

public class GameObjCtrl_Base : MonoBehaviour {

    public virtual void OnStartGame()
    {
    }

    public virtual void OnEndGame()
    {
    }

}
