/*
 * Shows or hides the developer console from showConsole, re-applying it every frame, and switches
 * Unity's logger on or off once at Start from useLoggerInBuild.
 */
using UnityEngine;

namespace SylaLio
{
    public class NoDevConsole : MonoBehaviour
    {
        public bool showConsole = false;
        public bool useLoggerInBuild = true;


        void Start()
        {
            Debug.developerConsoleVisible = this.showConsole;
            Debug.unityLogger.logEnabled = this.useLoggerInBuild;

        }
        void Update()
        {
            Debug.developerConsoleVisible = this.showConsole;


        }
    }
}
