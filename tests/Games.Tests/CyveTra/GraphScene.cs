using System;
using cyveTra;
using UnityEngine;

namespace Games.Tests.CyveTra
{
	// The editor's and the scene loader's part: graphs authored on a prefab in edit mode, then the prefab
	// loaded in play (only serialized fields survive, and Awake runs).
	static class GraphScene
	{
		public static plyGraphManager Prefab()
		{
			StandIn.Reset();
			StandIn.isPlaying = false;
			return StandIn.NewAsset("Graphs").AddComponent<plyGraphManager>();
		}

		public static plyGraph Author(plyGraphManager m, string name, params plyNode[] chain)
		{
			plyGraph g = new plyGraph { name = name, customIdent = name.ToLower() };
			g.OnCreated();
			plyNode prev = g.startNode;
			Add(m, prev);
			foreach (plyNode n in chain)
			{
				Add(m, n);
				g.nodes.Add(n);
				prev.outLinks[0] = n;
				prev = n;
			}
			g.Serialize();
			m.graphs.Add(g);
			return g;
		}

		static void Add(plyGraphManager m, plyNode n)
		{
			n.id = ++m.__last_node_id;
			n.OnAddedToGraph();
		}

		public static plyGraphManager Play(plyGraphManager prefab)
		{
			StandIn.isPlaying = true;
			return UnityEngine.Object.Instantiate(prefab);
		}
	}
}
