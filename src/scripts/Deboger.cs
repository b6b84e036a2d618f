/*
 * Shows recent log messages, newest first, in the UI Text on the same object. Start subscribes Log
 * and LogError to Debog's delegates and, when logErything is set, HandleLog to Unity's log
 * callback; OnDestroy removes the same handlers. The handlers only append to a shared list under a
 * lock, and LateUpdate rebuilds the text from a snapshot of that list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SylaLio
{
    [RequireComponent(typeof(Text))]
    public class Deboger : MonoBehaviour
    {

        Text text;

        private void Start()
        {
            this.text = GetComponent<Text>();
            Debog.onDebug += Log;
            Debog.onDebugError += LogError;
            if (this.logErything)
            {
                // This callback can arrive on any thread, hence the locks around messages. A
                // message sent through Debog.Log also comes back here, so with logErything on it
                // is listed twice.
                Application.logMessageReceivedThreaded += this.HandleLog;
            }
        }
        private void OnDestroy()
        {
            Debog.onDebug -= Log;
            Debog.onDebugError -= LogError;
            if (this.logErything)
            {
                Application.logMessageReceivedThreaded -= this.HandleLog;
            }
        }
        public bool logErything = true;
      
        public bool errorOnly;

        public bool removeNullRefExeption = true;
        public bool showTrace = false;
        private void HandleLog(string logString, string stackTrace, LogType type)
        {
            // Messages starting with NullReference always get their stack trace after an arrow,
            // even when showTrace is off.
            if (removeNullRefExeption && logString.StartsWith("NullReference"))
            {
                if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
                {
                    LogError(logString + "\n ->" + stackTrace);
                }
                else
                {
                    Log(logString + "\n ->" + stackTrace);
                }
                
                return;
            }
           
            if (showTrace)
            {
                if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
                {
                    LogError(logString + "\n" + stackTrace);
                }
                else
                {
                    Log(logString + "\n" + stackTrace);
                }
                
                return;
            }
           
            // Error, Exception and Assert go through LogError, so errorOnly cannot hide them;
            // everything else goes through Log.
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
            {
                LogError(logString);
            }
            else
            {
                Log(logString);
            }
           
        }
        public List<string> messages = new List<string>();
        public int messageCount = 20;
        /// <summary>
        /// Drops the message when errorOnly is set. Otherwise it appends the message and removes
        /// the oldest once the count passes messageCount; with 20, the 21st add drops entry 0.
        /// </summary>
        public void Log(string message)
        {
            if (!errorOnly)
            {
                lock (this.messages)
                {
                    messages.Add(message);
                    // Only one entry is removed per add, so lowering messageCount at runtime does
                    // not shrink the list below its current size.
                    if (messages.Count > this.messageCount)
                    {
                        this.messages.RemoveAt(0);

                    }
                }

            }
        }
        public void LogError(string message)
        {
            lock (this.messages)
            {
                messages.Add(message);
                if (messages.Count > this.messageCount)
                {
                    this.messages.RemoveAt(0);

                }
            }
        }


        void LateUpdate()
        {
            if (!text || !text.gameObject.activeInHierarchy)
            {

                return;
            }
            string s = "";
            lock (this.messages)
            {
                // Prepending each message puts the newest on top, so [a, b, c] becomes
                // "c\nb\na\n".
                foreach (string message in new List<string>(this.messages))
                {
                    s = message + "\n" + s;
                }
            }
            this.text.text = s;
        }
    }
}
