// Stand-in for PlayMaker, the host that loads the actions: its inspector attributes, events,
// the action base class and a small state machine that enters states, runs their actions and
// takes transitions on events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategory : Attribute
	{
		public ActionCategory(string category)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class Tooltip : Attribute
	{
		public Tooltip(string text)
		{
		}
	}

	public class FsmEvent
	{
		public readonly string Name;

		public FsmEvent(string name)
		{
			Name = name;
		}
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public bool Finished { get; internal set; }

		public virtual void OnEnter()
		{
		}

		public virtual void OnExit()
		{
		}

		public void Finish()
		{
			Finished = true;
		}
	}

	/// <summary>
	/// Named states, each with its actions and its transitions from event to state. The first
	/// state added is the one Start enters.
	/// </summary>
	public class Fsm
	{
		class State
		{
			public FsmStateAction[] actions;
			public readonly Dictionary<FsmEvent, string> transitions = new Dictionary<FsmEvent, string>();
		}

		readonly Dictionary<string, State> states = new Dictionary<string, State>();
		string firstState;

		public string ActiveStateName { get; private set; }

		public void AddState(string name, params FsmStateAction[] actions)
		{
			states.Add(name, new State { actions = actions });
			if (firstState == null)
				firstState = name;
		}

		public void AddTransition(string from, FsmEvent fsmEvent, string to)
		{
			states[from].transitions.Add(fsmEvent, to);
		}

		public void Start()
		{
			Enter(firstState);
		}

		/// <summary>
		/// Takes the active state's transition for the event; a null event, or one the state has no
		/// transition for, changes nothing.
		/// </summary>
		public void Event(FsmEvent fsmEvent)
		{
			string next;
			if (fsmEvent == null || ActiveStateName == null || !states[ActiveStateName].transitions.TryGetValue(fsmEvent, out next))
				return;
			foreach (FsmStateAction action in states[ActiveStateName].actions)
				action.OnExit();
			Enter(next);
		}

		void Enter(string name)
		{
			ActiveStateName = name;
			Debug.Log("Fsm state: " + name);
			foreach (FsmStateAction action in states[name].actions)
			{
				// An earlier action of this state may already have moved the Fsm on.
				if (ActiveStateName != name)
					break;
				action.Fsm = this;
				action.Finished = false;
				action.OnEnter();
			}
		}
	}
}
