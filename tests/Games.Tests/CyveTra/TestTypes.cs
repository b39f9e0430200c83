/*
 * Test types for the graph, data and reflection tests. The three plyNode subclasses steer a graph
 * through their Enter and Update codes: Continue keeps the node active, WaitingForData waits, 0
 * follows out-link 0, and Stop ends the graph. The plain classes give serialization and reflection
 * fields and properties of known kinds.
 */
using System;
using cyveTra;
using UnityEngine;

namespace Games.Tests.CyveTra
{
	// Stays on itself (Continue) for `frames` updates, then follows out-link 0.
	public class CountNode : plyNode
	{
		public string label = "";
		public int frames;
		/// <summary>
		/// Not serialized, so the count starts at 0 in each loaded instance.
		/// </summary>
		[NonSerialized] public int updates;

		public override int Enter()
		{
			Debug.Log("enter " + label);
			// With frames at 0 the node leaves straight from Enter.
			return frames > 0 ? (int)ReturnCode.Continue : 0;
		}

		public override int Update()
		{
			// Pre-increment: with frames 2, the first Update gives 1 and continues, and the second
			// gives 2 and leaves.
			return ++updates < frames ? (int)ReturnCode.Continue : 0;
		}

		public override string PrettyName()
		{
			return label;
		}
	}

	// Waits for data, then follows out-link 0.
	public class WaitNode : plyNode
	{
		[NonSerialized] public object data;

		public override int Enter()
		{
			return (int)ReturnCode.WaitingForData;
		}

		public override int Update()
		{
			// Stays waiting until ReceiveData stores a non-null value.
			return data == null ? (int)ReturnCode.WaitingForData : 0;
		}

		public override void ReceiveData(object data)
		{
			this.data = data;
		}
	}

	public class StopNode : plyNode
	{
		public override int Enter()
		{
			Debug.Log("stop");
			return (int)ReturnCode.Stop;
		}
	}

	public class Loot
	{
		public string item = "";
		public int[] counts;
		public Inner inner;
		public GameObject owner;
		public Transform spot;
		public LogType[] kinds;
		public Inner[] parts;
		/// <summary>
		/// Not serialized, so the tests expect 0 after a round trip.
		/// </summary>
		[NonSerialized] public int cache;
	}

	public class Inner
	{
		public float weight;
		public Vector3 at;
		[NonSerialized] public int cache;
	}

	// Loot after its counts field was changed from an array to a single value.
	public class ChangedLoot
	{
		public string item = "";
		/// <summary>
		/// An int where Loot has int[], which triggers the "Type of Fields has changed" error.
		/// </summary>
		public int counts;
	}

	public class Target
	{
		public int hp = 3;
		public string Name { get; set; }
		public int Level { get { return 1; } }
		/// <summary>
		/// The getter throws, which exercises the error path of GetMemberValue.
		/// </summary>
		public int Broken { get { throw new InvalidOperationException("no"); } }

		public static void Greet(string who)
		{
			Debug.Log("hi " + who);
		}
	}
}
