/*
 * On each enable, turns on the interface's audio listener, enables the panel and sets menuPanel as
 * the base panel, in that order.
 */
using UnityEngine;

public class Titlescreen : MonoBehaviour {
    public GameObject menuPanel;
	
    void OnEnable () {
        CustomUnitySingleton<UserInterface>.Instance.audioListener.enabled = true;
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(menuPanel);
    }
}
