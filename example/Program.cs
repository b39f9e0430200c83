using System;
using System.Collections.Generic;
using brimeNix;
using cyveTra;
using PhotonBlox;
using plyGame;
using RuneArena;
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

		// A plyBlox: its Start event sums 1..5 into the global "sum"; its Update event runs every frame.
		GameObject counter = new GameObject("Counter");
		counter.SetActive(false);
		plyBlox blox = counter.AddComponent<plyBlox>();
		blox.events.Add(Event("Start",
			Block<SetGlobalVar_plyBlock>(b => { b.varName = "sum"; b.toValue = Int(0); }),
			Block<LoopWith_plyBlock>(b => { b.counterName = "i"; b.startCount = Int(1); b.endCount = Int(5); b.children.Add(
				Block<SetGlobalVar_plyBlock>(s => { s.varName = "sum"; s.toValue = Block<Int_A_plus_B_plyBlock>(p => {
					p.a = Block<GetGlobalVar_asInt_plyBlock>(g => g.varName = "sum");
					p.b = Block<GetTempVar_asInt_plyBlock>(t => t.varName = "i"); }); })); }),
			Block<Debug_plyBlock>(b => { b.label = "sum = "; b.val = Block<GetGlobalVar_asInt_plyBlock>(g => g.varName = "sum"); })));
		blox.events.Add(Event("Update", Block<Debug_plyBlock>(b => { b.label = "Update, delta time = "; b.val = Block<DeltaTime_plyBlock>(); })));
		counter.SetActive(true);
		StandIn.RunFrame();
		StandIn.RunFrame();
		counter.SetActive(false);

		// The Rune Arena in a Photon room: the GameManager with its slots, circles, symbol log and spells,
		// its plyBlox (whose Start event logs the shuffled slots), the recipe test, and three characters.
		PhotonStandIn.JoinRoom("Rune Arena", "me", "ann", "bob");
		GameObject arena = new GameObject("GameManager");
		arena.SetActive(false);
		GameManager gm = arena.AddComponent<GameManager>();
		arena.AddComponent<plyBlox>().events.Add(Event("Start", Block<LoopWith_plyBlock>(b => { b.startCount = Int(1); b.endCount = Int(3);
			b.children.Add(Block<Debug_plyBlock>(d => { d.label = "next available slot: "; d.val = Block<GetNextAvailableSlot>(); })); })));
		gm.slots = new List<GameObject> { new GameObject("Slot0"), new GameObject("Slot1"), new GameObject("Slot2") };
		gm.circles = new List<GameObject>();
		for (int i = 0; i < 6; i++)
		{
			gm.circles.Add(new GameObject("Circle" + i));
			gm.circles[i].AddComponent<SpriteRenderer>();
			gm.circles[i].AddComponent<CircleAlpha>();
		}
		gm.SymbolsSprites = new List<Sprite> { new Sprite(), new Sprite() };
		gm.SymbolsLogPrefab = StandIn.NewAsset("Symbol").AddComponent<LogSymbol>();
		gm.SymbolsLogRef = new GameObject("SymbolRef").AddComponent<LogSymbol>();
		gm.SymbolsLogRef.ImageRef.rectTransform.sizeDelta = new Vector2(40, 40);
		gm.LogSymbolSeparation = new Vector2(10, 5);
		gm.SymbolLogMaxLines = 4;
		string[] actions = { "Fireball", "Frost", "Heal" };
		gm._spells = new List<Spell>();
		for (int i = 0; i < 8; i++)
		{
			gm._spells.Add(new Spell { Effects = new List<Effect> { new Effect { SourceIndex = i % 3, TargetIndex = (i + 1) % 3, Action = actions[i % 3] } } });
		}
		arena.SetActive(true);
		new GameObject("Spells Test").AddComponent<SpellsRandomaizerTest>();
		for (int i = 0; i < 3; i++)
		{
			GameObject c = new GameObject(PhotonNetwork.playerList[i].name);
			c.AddComponent<PhotonView>().ownerId = PhotonNetwork.playerList[i].ID;
			c.AddComponent<Actor>().actorClass = new ActorClass { HP = new ActorAttribute(100f) };
			c.AddComponent<CharacterControllerBase>();
			c.AddComponent<PhotonCharacter>().skills = new List<Skill>();
			foreach (string a in actions) c.GetComponent<PhotonCharacter>().skills.Add(new Skill { def = new BasicDefinition { screenName = a } });
			c.transform.SetParent(gm.slots[i].transform, false);
		}
		StandIn.RunFrame();
		StandIn.RunFrame();

		// A turn: each player's choice goes into the blox list "Players", then the GameManager resolves it.
		int[] choices = { 0, 1, 1 };
		gm.Blox.CreateList("Players");
		for (int i = 0; i < 3; i++)
		{
			gm.Blox.AddToList("Players", new Dictionary<string, object> { { "Selection", choices[i] }, { "Player", gm.slots[i].transform.GetChild(0).gameObject } });
		}
		gm.ApplyCurrentChoices();
		StandIn.RunFrame();
	}

	static T Block<T>(Action<T> set = null) where T : plyBlock
	{
		T b = ScriptableObject.CreateInstance<T>();
		if (set != null) set(b);
		return b;
	}

	static Int_Value Int(int v)
	{
		return Block<Int_Value>(b => b.value = v);
	}

	static plyEvent Event(string ident, params plyBlock[] blocks)
	{
		plyEvent ev = new plyEvent { name = ident, uniqueIdent = ident };
		ev.blocks.AddRange(blocks);
		return ev;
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
