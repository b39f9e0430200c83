using System;
using cyveTra;
using UnityEngine;

// The host's part: Unity would load a scene and call the scripts; here one small scene is built in code
// and run for a few frames through the engine stand-in.
public static class Program
{
	public static void Main()
	{
		// Edit mode: a graph authored on a plyGraphManager as the editor does, then serialized.
		StandIn.isPlaying = false;
		plyGraphManager saved = StandIn.NewAsset("Quest Graphs").AddComponent<plyGraphManager>();
		plyGraph graph = new plyGraph { name = "Greeting", customIdent = "greet" };
		graph.OnCreated();
		plyNode prev = Add(saved, graph, graph.startNode);
		foreach (SayNode n in new[] { new SayNode { text = "Hello, traveller." }, new SayNode { text = "(waits two frames)", frames = 2 }, new SayNode { text = "Farewell." } })
		{
			prev.outLinks[0] = Add(saved, graph, n);
			prev = n;
		}
		graph.Serialize();
		saved.graphs.Add(graph);

		// Play: the scene loads (only serialized fields survive), Awake loads the graphs, a graph starts.
		StandIn.isPlaying = true;
		plyGraphManager manager = UnityEngine.Object.Instantiate(saved);
		plyGraph g = manager.GetGraphByIdent("greet");
		Console.WriteLine("Loaded graph '" + g + "' with " + g.nodes.Count + " nodes");
		manager.BeginGraph(g);
		Report("after BeginGraph", manager);
		for (int frame = 1; frame <= 3; frame++)
		{
			StandIn.RunFrame();
			Report("after frame " + frame, manager);
		}
	}

	static void Report(string when, plyGraphManager m)
	{
		plyNode n = m.ActiveNode();
		Console.WriteLine(when + ": active node " + (n == null ? "none (graph stopped)" : n.id + " (" + n.PrettyName() + ")"));
	}

	static plyNode Add(plyGraphManager m, plyGraph g, plyNode n)
	{
		n.id = ++m.__last_node_id;
		n.OnAddedToGraph();
		if (n != g.startNode)
		{
			g.nodes.Add(n);
		}
		return n;
	}
}

// A node of the game's own: says its text, stays for some frames, then follows its out-link.
public class SayNode : plyNode
{
	public string text = "";
	public int frames;
	[NonSerialized] public int waited;

	public override int Enter()
	{
		Debug.Log("Say: " + text);
		return frames > 0 ? (int)ReturnCode.Continue : 0;
	}

	public override int Update()
	{
		return ++waited < frames ? (int)ReturnCode.Continue : 0;
	}

	public override string PrettyName()
	{
		return "Say";
	}
}
