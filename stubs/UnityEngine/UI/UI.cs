// Part of the stand-in for the Unity engine (stubs/UnityEngine): not the engine, but own code written from
// the project's callers. The UI components as data (colors, fills, texts, buttons, toggles, the event
// system's selection); nothing is drawn and no pointer events are raised.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public class EventSystem : UIBehaviour
	{
		// The enabled event systems in the order they were enabled; the first is the current one.
		static List<EventSystem> systems = new List<EventSystem>();

		public static EventSystem current
		{
			get => systems.Count > 0 ? systems[0] : null;
		}

		GameObject m_CurrentSelected;

		public GameObject currentSelectedGameObject => m_CurrentSelected;

		public void SetSelectedGameObject(GameObject selected) => m_CurrentSelected = selected;

		protected override void OnEnable()
		{
			base.OnEnable();
			systems.Add(this);
		}

		protected override void OnDisable()
		{
			systems.Remove(this);
			base.OnDisable();
		}

		internal static void ResetStatics() => systems = new List<EventSystem>();
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum FillMethod { Horizontal, Vertical, Radial360 = 4 }

		float m_FillAmount = 1f;

		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
		public bool fillClockwise { get; set; } = true;
		public FillMethod fillMethod { get; } = FillMethod.Radial360;
		public int fillOrigin { get; set; }
	}

	public class Text : MaskableGraphic
	{
		string m_Text = "";

		public virtual string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Selectable : UIBehaviour { }

	public class Button : Selectable
	{
		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get => m_OnClick; }
	}

	public class Toggle : Selectable
	{
		bool m_IsOn;
		ToggleGroup m_Group;

		// Turning a toggle on in a group turns the others off; the last one on in a group that does not allow
		// switching off stays on.
		public bool isOn
		{
			get => m_IsOn;
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
					if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
					{
						m_IsOn = true;
						m_Group.NotifyToggleOn(this);
					}
			}
		}

		// Setting the group moves this toggle from its old group's list to the new one's.
		public ToggleGroup group
		{
			get => m_Group;
			set => SetToggleGroup(value, true);
		}

		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			if (m_Group != null) m_Group.UnregisterToggle(this);
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) newGroup.RegisterToggle(this);
			if (newGroup != null && m_IsOn && IsActive()) newGroup.NotifyToggleOn(this);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			SetToggleGroup(m_Group, false);
		}

		protected override void OnDisable()
		{
			SetToggleGroup(null, false);
			base.OnDisable();
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		// Read by the project by reflection, under this name.
		private List<Toggle> m_Toggles = new List<Toggle>();

		public bool allowSwitchOff { get; }

		// A clone of a group gets its source's list copied: keep only the toggles that are in this group.
		protected override void Awake()
		{
			base.Awake();
			m_Toggles.RemoveAll(t => t == null || t.group != this);
		}

		public void RegisterToggle(Toggle toggle)
		{
			if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle);
		}

		public void UnregisterToggle(Toggle toggle) => m_Toggles.Remove(toggle);

		public void NotifyToggleOn(Toggle toggle)
		{
			foreach (var t in m_Toggles.ToArray())
				if (t != toggle) t.isOn = false;
		}

		public bool AnyTogglesOn()
		{
			foreach (var t in m_Toggles)
				if (t != null && t.isOn) return true;
			return false;
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public float referencePixelsPerUnit { get; set; } = 100f;
	}
}

namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		// The canvases' layouts are not computed here: nothing to bring up to date.
		public static void ForceUpdateCanvases() { }
	}
}

namespace TMPro
{
	public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
	{
		string m_Text = "";

		public virtual string text { get => m_Text; set => m_Text = value; }
	}

	public class TextMeshProUGUI : TMP_Text { }
}
