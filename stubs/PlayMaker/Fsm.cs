// Stand-in for PlayMaker (Fsm, FsmVariables, FsmBool, FsmFloat): the FSM's start and stop, and its
// named variables, which the scripts and the host set.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
	public class Fsm
	{
		private readonly PlayMakerFSM owner;

		internal Fsm(PlayMakerFSM owner) { this.owner = owner; }

		public string Name { get { return owner.FsmName; } }

		/// <summary>Whether enabling the FSM again takes it back to its start state.</summary>
		public bool RestartOnEnable
		{
			get { return owner.restartOnEnable; }
			set { owner.restartOnEnable = value; }
		}

		public void Start() { owner.Enter(owner.StartState); }

		public void Stop() { owner.Stop(); }
	}

	public class FsmVariables
	{
		private readonly Dictionary<string, FsmBool> bools = new Dictionary<string, FsmBool>();
		private readonly Dictionary<string, FsmFloat> floats = new Dictionary<string, FsmFloat>();

		public FsmBool GetFsmBool(string name)
		{
			FsmBool v;
			if (!bools.TryGetValue(name, out v)) bools[name] = v = new FsmBool();
			return v;
		}

		public FsmFloat GetFsmFloat(string name)
		{
			FsmFloat v;
			if (!floats.TryGetValue(name, out v)) floats[name] = v = new FsmFloat();
			return v;
		}
	}

	public class FsmBool
	{
		public bool Value;
	}

	public class FsmFloat
	{
		public float Value;
	}
}

namespace HutongGames.PlayMaker.Actions
{
	// The scripts only name this namespace in a using directive; it holds PlayMaker's actions, which
	// here live in the host's tables.
	internal static class ActionsNamespace { }
}
