/*
 * Keeps the newest msgsCount messages from Debog.onDebug, newest first, and after each one
 * rewrites the whole list into a UI Text and/or TextMesh on this object. Error messages are not
 * received.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SylaLio
{
	public class Debogger : MoreBehaviour
	{
		public int msgsCount = 10;
		public List<string> msgs;
		void Start()
		{

			Debog.onDebug += AddLog;
		}
		private void OnDestroy()
		{

			Debog.onDebug -= AddLog;
		}
		void AddLog(string msg)
		{
			// The while loop trims from the end, so lowering msgsCount takes effect on the next
			// message.
			msgs.Insert(0, msg);
			while (msgs.Count > msgsCount) msgs.RemoveAt(msgs.Count - 1);
			ShowMessages();
		}
		void ShowMessages()
		{
			Text uiText = this.GetComponent<Text>();

			TextMesh textMesh = this.GetComponent<TextMesh>();
			if (uiText)
			{
				uiText.text = string.Empty;
				foreach (var item in this.msgs)
				{
					uiText.text += item + "\n";
				}

			}

			if (textMesh)
			{
				textMesh.text = string.Empty;
				foreach (var item in this.msgs)
				{
					textMesh.text += item + "\n";
				}

			}
		}
	}
}
