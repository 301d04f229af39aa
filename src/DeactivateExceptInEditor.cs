/*
 * Turns its game object off during Awake in any build that isn't running inside the Unity editor.
 */
using UnityEngine;

public class DeactivateExceptInEditor : MonoBehaviour
{
    void Awake()
    {
        // エディタ以外では非表示
        if (Application.isEditor == false)
        {
            gameObject.SetActive(false);
        }
    }
}
