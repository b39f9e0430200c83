/*
 * Drives plyGraphManager and plyGraph through GraphScene. Graphs are authored and serialized on a
 * prefab while StandIn.isPlaying is false, then the prefab is instantiated in play mode, where the
 * graphs are rebuilt from their serialized data. StandIn.RunFrame advances one frame so the active
 * node's Update runs. The node types in TestTypes steer the flow through the codes they return.
 * LogCapture checks which Debug lines the nodes and the loader write. One test rewrites the
 * private objTypes list so that a node type can no longer be resolved.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using cyveTra;
using UnityEngine;
using Xunit;

namespace Games.Tests.CyveTra
{
	public class GraphTests
	{
		[Fact]
		public void RunANodeGraph()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			GraphScene.Author(prefab, "Walk", new CountNode { label = "walk", frames = 2 }, new StopNode());
			using (LogCapture log = new LogCapture())
			{
				plyGraphManager m = GraphScene.Play(prefab);
				m.LoadGraphs();
				plyGraph g = m.GetGraphByName("Walk");
				m.BeginGraph(g);
				// The graph has left its start node and entered a node from its chain.
				Assert.Contains(m.ActiveNode(), g.nodes);
				// CountNode with frames 2 continues on Enter. This first Update raises updates to
				// 1, and 1 < 2, so it stays.
				StandIn.RunFrame();
				Assert.Equal("walk", m.ActiveNode().PrettyName());
				// The second Update raises updates to 2, which is not < 2, so it returns 0. That
				// follows out-link 0 to StopNode, which logs "stop" and ends the graph.
				StandIn.RunFrame();
				Assert.Null(m.ActiveGraph());
				Assert.Equal(new[] { "enter walk", "stop" }, log.Lines);
			}
		}

		[Fact]
		public void QueryGraphsAndFeedAWaitingNode()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			GraphScene.Author(prefab, "A");
			plyGraph authored = GraphScene.Author(prefab, "B", new WaitNode(), new StopNode());
			plyGraphManager m = GraphScene.Play(prefab);
			// The authored graph's id string still finds the instantiated copy, so ids survive
			// instantiation.
			plyGraph g = m.GetGraph(new UniqueID(authored.id.ToString()));
			Assert.Same(g, m.GetGraphByName("B"));
			Assert.Same(g, m.GetGraphByIdent("b"));
			Assert.Null(m.GetGraphByName("C"));
			Assert.Null(m.GetGraph(UniqueID.Empty));
			m.BeginGraph(g);
			StandIn.RunFrame();
			// After one frame the active node is the WaitNode, and the manager reports it as
			// waiting for data.
			WaitNode w = (WaitNode)m.NodeWaitingForData();
			m.SendDataToNode("key");
			Assert.Equal("key", w.data);
			// The next Update sees the data and returns 0, and StopNode then ends the graph, so no
			// node is active or waiting.
			StandIn.RunFrame();
			Assert.Null(m.ActiveNode());
			Assert.Null(m.NodeWaitingForData());
		}

		[Fact]
		public void AuthorAndPersistGraphs()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			CountNode n = new CountNode { label = "count", frames = 3, customIdent = "c" };
			plyGraph g = GraphScene.Author(prefab, "Persist", n, new StopNode());
			// The start node created by OnCreated has a rect at 50,100 with size 50x40.
			Assert.Equal(new Rect(50, 100, 50, 40), g.startNode.__rect);
			// Serialize has turned the start node's outLinks into the ids of the linked nodes.
			Assert.Equal(new[] { n.id }, g.startNode.outLinkIds);
			CountNode copy = new CountNode();
			n.CopyTo(copy);
			Assert.Equal("c", copy.customIdent);
			// CopyTo copies customIdent but not the links: the copy has out-link id -1.
			Assert.Equal(new[] { -1 }, copy.outLinkIds);

			plyGraph loaded = GraphScene.Play(prefab).graphs[0];
			Assert.True(loaded.id == g.id && !g.id.IsEmpty && loaded.id != UniqueID.Create());
			// After the graphs are rebuilt in play, the serialized data is released (null).
			Assert.Null(loaded.data);
			CountNode c = (CountNode)loaded.startNode.outLinks[0];
			Assert.Equal(new object[] { "count", 3, n.id }, new object[] { c.label, c.frames, c.id });
			// The out-link id is resolved to the same node instance that GetNodeById returns.
			Assert.Same(loaded.GetNodeById(c.outLinkIds[0]), c.outLinks[0]);
			Assert.IsType<StopNode>(c.outLinks[0]);

			using (LogCapture log = new LogCapture())
			{
				c.LogError("boom");
				c.LogWarning("hm");
				// Messages are prefixed with the node's PrettyName in brackets, which for
				// CountNode is its label.
				Assert.Equal(new[] { "Error: [count]: boom", "Warning: [count]: hm" }, log.Lines);
			}
		}

		[Fact]
		public void NamedMetadataValues()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			plyMetaData speed = new plyMetaData { name = "speed" };
			speed.SetValue(2.5f);
			GraphScene.Author(prefab, "Meta", new CountNode { metaData = new[] { speed } });
			plyGraphManager m = GraphScene.Play(prefab);
			plyGraph g = m.graphs[0];
			plyNode node = g.startNode.outLinks[0];
			Assert.Equal(2.5f, node.GetMetaDataValue("speed"));
			// The float 2.5f read with TryGetInt gives 2.
			Assert.True(node.GetMetaData("speed").TryGetInt(out int i) && i == 2);

			m.SetMetaDataValue("hp", 7);
			g.SetMetaDataValue("pos", new Vector3(1, 2, 3));
			Assert.Equal(7, m.GetMetaDataValue("hp"));
			// Encode joins the name, a type field and the value, with U+001F between them.
			Assert.Equal("hp\u001f1\u001f7", plyMetaData.Encode(m.GetMetaData("hp")));
			Assert.Equal(new Vector3(1, 2, 3), plyMetaData.Decode(plyMetaData.Encode(g.AllMetaDataList()[0])).GetValue());
			CultureInfo culture = CultureInfo.CurrentCulture;
			// Under de-DE the decimal separator would be a comma, yet the value is written with
			// '.' and decoded the same way.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal("speed\u001f2\u001f2.5", plyMetaData.Encode(speed));
				// Vector2 components in the value part are separated by '|'.
				Assert.Equal(new Vector2(0.5f, 1), plyMetaData.Decode("at\u001f6\u001f0.5|1").GetValue());
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
			g.SetMetaDataValue("pos", m.gameObject);
			// A GameObject value has no encoded form, so Encode returns null.
			Assert.Null(plyMetaData.Encode(g.GetMetaData("pos")));
			g.GetMetaData("pos").ResetToType(plyMetaData.DataType.Color);
			// ResetToType(Color) sets the value to Color.white, and Copy keeps it.
			Assert.Equal(Color.white, g.GetMetaData("pos").Copy().GetValue());
		}

		[Fact]
		public void GraphStopsAtAMissingOutLink()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			// CountNode with frames 1 and no out-link: the first Update gives 1 < 1, which is
			// false, so it returns 0 and finds no next node.
			GraphScene.Author(prefab, "Open", new CountNode { label = "open", frames = 1 });
			prefab.graphs.Add(new plyGraph { name = "Bare" });
			prefab.graphs[1].OnCreated();
			prefab.graphs[1].Serialize();
			plyGraphManager m = GraphScene.Play(prefab);
			m.BeginGraph(m.GetGraphByName("Open"));
			StandIn.RunFrame();
			Assert.Null(m.ActiveGraph());
			// A graph with only a start node and no links leaves no active node at all.
			m.BeginGraph(m.GetGraphByName("Bare"));
			Assert.Null(m.ActiveNode());
		}

		[Fact]
		public void UnknownNodeTypeIsLoggedAndSkipped()
		{
			plyGraphManager prefab = GraphScene.Prefab();
			GraphScene.Author(prefab, "Old", new CountNode(), new StopNode());
			FieldInfo types = typeof(plySerializedData).GetField("objTypes", BindingFlags.Instance | BindingFlags.NonPublic);
			((List<string>)types.GetValue(prefab.graphs[0].data))[1] = "Games.Tests.CyveTra.RemovedNode";
			using (LogCapture log = new LogCapture())
			{
				plyGraph g = GraphScene.Play(prefab).graphs[0];
				Assert.Equal(new[] { "Error: The Object Type could not be found: Games.Tests.CyveTra.RemovedNode" }, log.Lines);
				// The unknown node is skipped with the error logged, leaving two nodes, and the
				// link that pointed to it is null.
				Assert.Equal(2, g.nodes.Count);
				Assert.Null(g.startNode.outLinks[0]);
			}
		}
	}
}
