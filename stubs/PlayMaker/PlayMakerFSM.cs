// Stand-in for PlayMaker (PlayMakerFSM): a state machine set up by the host instead of a scene. A tap on
// its object's collider takes it to "touched" where the host says its scene's FSM answers taps itself,
// "reset" back to its start state, other events follow the host's table;
// entering a state runs the host's actions for it (PlayMaker's actions, such as an iTween move).
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	private const string Touched = "touched";
	private const string ResetEvent = "reset";

	/// <summary>Host-set: the state the FSM starts in, and goes back to on "reset".</summary>
	public string StartState;

	/// <summary>Host-set: a tap takes the FSM to "touched"; off where only the scripts send it "touch".</summary>
	public bool AnswersTap = true;

	[SerializeField] private string fsmName = "FSM";
	[SerializeField] internal bool restartOnEnable = true;
	// Each entry is { from, event, to }, or { state, message } for the messages sent on entering a state.
	[SerializeField] private List<string[]> transitions = new List<string[]>();
	[SerializeField] private List<string[]> messages = new List<string[]>();

	private readonly List<KeyValuePair<string, Action>> actions = new List<KeyValuePair<string, Action>>();
	private string activeState;
	private Fsm fsm;
	private FsmVariables variables;
	private Action tapCheck;

	public string FsmName
	{
		get { return fsmName; }
		set { fsmName = value; }
	}

	/// <summary>The current state; null while the FSM is stopped.</summary>
	public string ActiveStateName { get { return activeState; } }

	public Fsm Fsm { get { return fsm ?? (fsm = new Fsm(this)); } }

	public FsmVariables FsmVariables { get { return variables ?? (variables = new FsmVariables()); } }

	/// <summary>Host setup: the event takes the FSM from one state to another.</summary>
	public void AddTransition(string from, string eventName, string to)
	{
		transitions.Add(new[] { from, eventName, to });
	}

	/// <summary>Host setup: entering the state sends the message to the FSM's object.</summary>
	public void AddMessage(string state, string message)
	{
		messages.Add(new[] { state, message });
	}

	/// <summary>Host setup: entering the state runs the action.</summary>
	public void AddAction(string state, Action action)
	{
		actions.Add(new KeyValuePair<string, Action>(state, action));
	}

	/// <summary>A running FSM follows the event; one with no transition for it stays where it is.</summary>
	public void SendEvent(string eventName)
	{
		if (!Running()) return;
		if (eventName == ResetEvent)
		{
			Enter(StartState);
			return;
		}
		foreach (string[] t in transitions)
			if (t[0] == activeState && t[1] == eventName)
			{
				Enter(t[2]);
				return;
			}
	}

	internal void Enter(string state)
	{
		activeState = state;
		foreach (string[] m in messages)
			if (m[0] == state) gameObject.SendMessage(m[1], null, SendMessageOptions.DontRequireReceiver);
		foreach (KeyValuePair<string, Action> a in actions)
			if (a.Key == state) a.Value();
	}

	internal void Stop() { activeState = null; }

	private bool Running()
	{
		return enabled && gameObject.activeInHierarchy && activeState != null;
	}

	void OnEnable()
	{
		if (activeState == null || restartOnEnable) Enter(StartState);
		tapCheck = CheckTap;
		Host.frameTasks.Add(tapCheck);
	}

	void OnDisable()
	{
		Host.frameTasks.Remove(tapCheck);
	}

	/// <summary>Runs before the scripts' Update, as the engine's mouse events do.</summary>
	private void CheckTap()
	{
		if (!AnswersTap || !Input.GetMouseButtonUp(0) || !Running() || activeState == Touched) return;
		Collider col = collider;
		Camera cam = Camera.main;
		RaycastHit hit;
		if (col != null && col.enabled && cam != null && col.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity))
			Enter(Touched);
	}
}
