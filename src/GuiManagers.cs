/*
 * Holds a Playing or GameOver state; Awake stores the newest instance in Instance.
 */
using UnityEngine;

public class GuiManagers : MonoBehaviour {

    public enum MainStates { Playing, GameOver }

    public static GuiManagers Instance;
    public MainStates currentState;

	void Awake () {
        Instance = this;
	}
}
