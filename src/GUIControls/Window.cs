using System.Collections.Generic;
using UnityEngine;

namespace GUIControls
{
    /// <summary>
    /// Draws its controls with GUILayout, in order, every OnGUI while enabled.
    /// </summary>
    public class Window : MonoBehaviour
    {
        public List<Control> controls = new List<Control>();

        private void OnGUI()
        {
            foreach (var control in controls)
            {
                control.Draw();
            }
        }
    }
}
