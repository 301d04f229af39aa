/*
 * Holds an inspector reference to a GUI window and does nothing else.
 */
using UnityEngine;
using UnityUtility;

public class DebuClickerGUIWindowToggle : MonoBehaviour
{
    // Unity
    public GUIControls.Window window;
}
