// Stand-in for PlayMaker's state machine component (PlayMakerFSM, HutongGames.PlayMaker.Fsm, FsmInt,
// FsmVariables), written for this project from its callers; plain: the host gives the states, the
// event-to-state transitions, what entering a state does and states that finish after a time.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmState
	{
		public string Name { get; internal set; }
		internal Action onEnter;
		internal float finishAfter;
		internal string finishEvent;
	}

	public class FsmInt
	{
		public int Value;
	}

	public class FsmVariables
	{
		readonly Dictionary<string, FsmInt> ints = new Dictionary<string, FsmInt>();

		public FsmInt GetFsmInt(string name)
		{
			FsmInt v;
			if (!ints.TryGetValue(name, out v)) ints[name] = v = new FsmInt();
			return v;
		}
	}

	public class Fsm
	{
		internal PlayMakerFSM owner;
		internal readonly Dictionary<string, FsmState> states = new Dictionary<string, FsmState>();
		internal readonly Dictionary<string, string> transitions = new Dictionary<string, string>();
		internal float enteredAt;

		public FsmState ActiveState { get; internal set; }

		public void Event(string eventName)
		{
			string to;
			// Here one transition table serves every state, so an event goes to the same target
			// whatever state is active; PlayMaker first looks at the active state's own
			// transitions and only then at global ones.
			if (transitions.TryGetValue(eventName, out to)) Enter(to);
		}

		internal void Enter(string stateName)
		{
			FsmState s;
			if (stateName == null || !states.TryGetValue(stateName, out s))
			{
				UnityEngine.Debug.LogError("FSM " + owner.name + " has no state '" + stateName + "'");
				return;
			}
			ActiveState = s;
			enteredAt = Time.time;
			Host.Print("[fsm] " + owner.name + ": " + s.Name);
			if (s.onEnter != null) s.onEnter();
		}
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	readonly Fsm fsm = new Fsm();
	readonly FsmVariables variables = new FsmVariables();
	bool entered, reenter;

	public string StartState;

	public PlayMakerFSM() { fsm.owner = this; }

	public Fsm Fsm { get { return fsm; } }
	public FsmVariables FsmVariables { get { return variables; } }

	// finishAfter > 0: finishEvent fires that many seconds after entering the state
	public void AddState(string name, Action onEnter = null, float finishAfter = 0, string finishEvent = "FINISHED")
	{
		fsm.states[name] = new FsmState { Name = name, onEnter = onEnter, finishAfter = finishAfter, finishEvent = finishEvent };
	}

	// global: the event moves from any state
	public void AddTransition(string eventName, string toState) { fsm.transitions[eventName] = toState; }

	void Start()
	{
		entered = true;
		reenter = false;
		fsm.Enter(StartState);
	}

	void OnEnable()
	{
		if (entered) reenter = true;
	}

	internal override void HostPreUpdate()
	{
		if (!reenter) return;
		reenter = false;
		fsm.Enter(StartState);
	}

	void Update()
	{
		FsmState s = fsm.ActiveState;
		if (s != null && s.finishAfter > 0 && Time.time - fsm.enteredAt >= s.finishAfter - 1e-4f)
		{
			float at = fsm.enteredAt;
			fsm.Event(s.finishEvent);
			if (fsm.ActiveState == s && fsm.enteredAt == at) fsm.enteredAt = float.PositiveInfinity;
		}
	}
}
