using System;
using System.Collections.Generic;
using cyveTra;
using UnityEngine;

namespace cyveTra
{
	/// <summary>Provides an interface for loading, running, and querying graphs at runtime.</summary>
	[AddComponentMenu("")]
	public class plyGraphManager : MonoBehaviour
	{
		/// <summary>Stored for Editor support. Not relevant at runtime.</summary>
		public int __last_node_id = 0;
		
		public List<plyGraph> graphs = new List<plyGraph>();
		public plyMetaData[] metaData = new plyMetaData[0];
		/// <summary>Metadata, accessed by name.</summary>
		public Dictionary<string, plyMetaData> runtimeMetaData { get; private set; }

		/// <summary>Loads graph data. ONLY call this from a scene that has also loaded all the resources that your graphs use.</summary>
		public void LoadGraphs()
		{
			for(int i = 0; i < graphs.Count; ++i)
			{
				graphs[i].Deserialize();
			}
		}
		
		protected void Awake()
		{
			LoadGraphs();

			runtimeMetaData = new Dictionary<string, plyMetaData>(0);
			for(int i = 0; i < metaData.Length; ++i)
			{
				if(metaData != null)
				{
					runtimeMetaData.Add(metaData[i].name, metaData[i]);
				}
			}
			
			if(!Application.isEditor)
			{
				metaData = null;
			}

			for(int i = 0; i < graphs.Count; ++i)
			{
				graphs[i].Awake(this);
			}
		}
		
		protected void Update()
		{
			if(activeGraph != null)
			{
				if(currNode != null)
				{
					ExecutingNode(currNode.Update());
				}
				else
				{
					StopGraph();
				}
			}
		}
		
		private void WalkGraph()
		{
			ExecutingNode(currNode.Enter());
		}
		
		private void ExecutingNode(int ret)
		{
			if(ret >= 0)
			{
				if(ret < currNode.outLinks.Length && currNode.outLinks[ret] != null)
				{
					currNode = currNode.outLinks[ret];
					WalkGraph();
				}
				else
				{
					StopGraph();
				}
			}
			else
			{
				switch(ret)
				{
					case (int)plyNode.ReturnCode.WaitingForData:
					{
						waitingForData = true;
						break;
					}
					case (int)plyNode.ReturnCode.Stop:
					{
						StopGraph();
						break;
					}
					default:
					{
						waitingForData = false;
						break;
					}
				}
			}
		}

		/// <summary>Finds a graph by its name.</summary>
		/// <param name="name">The name.</param>
		/// <returns>The graph on success, null on failure.</returns>
		public plyGraph GetGraphByName(string name)
		{
			if(string.IsNullOrEmpty(name))
			{
				return null;
			}
			
			for(int i = 0; i < graphs.Count; ++i)
			{
				if(graphs[i].name.Equals(name))
				{
					return graphs[i];
				}
			}

			return null;
		}

		/// <summary>Finds a graph by its identifier.</summary>
		/// <param name="customIdent">The custom identifier.</param>
		/// <returns>The graph on success, null on failure.</returns>
		public plyGraph GetGraphByIdent(string customIdent)
		{
			if(string.IsNullOrEmpty(customIdent))
			{
				return null;
			}

			for(int i = 0; i < graphs.Count; ++i)
			{
				if(graphs[i].customIdent.Equals(customIdent))
				{
					return graphs[i];
				}
			}
			
			return null;
		}
		
		/// <summary>Finds a graph by its unique ID.</summary>
		/// <param name="id">The unique identifier.</param>
		/// <returns>The graph on success, null on failure.</returns>
		public plyGraph GetGraph(UniqueID id)
		{
			if(id.IsEmpty)
			{
				return null;
			}

			for(int i = 0; i < graphs.Count; ++i)
			{
				if(graphs[i].id == id)
				{
					return graphs[i];
				}
			}

			return null;
		}

		private plyGraph activeGraph;
		private plyNode currNode;
		private bool waitingForData = false;
		
		/// <summary>Starts the specified graph from its start node.</summary>
		/// <param name="g">The graph.</param>
		public void BeginGraph(plyGraph g)
		{
			activeGraph = g;
			currNode = activeGraph.startNode;
			WalkGraph();
		}
		
		/// <summary>Updates the running node.</summary>
		public void UpdateGraph()
		{
			Update();
		}
		
		/// <summary>Stops the graph.</summary>
		public void StopGraph()
		{
			currNode = null;
			activeGraph = null;
			waitingForData = false;
		}

		/// <summary>Gets the active graph.</summary>
		/// <returns>The active graph.</returns>
		public plyGraph ActiveGraph()
		{
			return activeGraph;
		}

		/// <summary>Gets the active node.</summary>
		/// <returns>The active node.</returns>
		public plyNode ActiveNode()
		{
			if(activeGraph == null)
			{
				return null;
			}

			return currNode;
		}

		/// <summary>Gets the node that is waiting for data.</summary>
		/// <returns>The node waiting for data.</returns>
		public plyNode NodeWaitingForData()
		{
			if(activeGraph == null)
			{
				return null;
			}
			
			if(!waitingForData)
			{
				return null;
			}

			return currNode;
		}

		/// <summary>Sends data to the active node. If the active node is not waiting for data, the data is ignored.</summary>
		/// <param name="data">The data to send.</param>
		public void SendDataToNode(object data)
		{
			if(activeGraph == null || currNode == null)
			{
				return;
			}

			currNode.ReceiveData(data);
		}

		/// <summary>Gets the meta data.</summary>
		/// <param name="name">The name.</param>
		/// <returns>The meta data.</returns>
		public plyMetaData GetMetaData(string name)
		{
			if(runtimeMetaData.ContainsKey(name))
			{
				return runtimeMetaData[name];
			}
			
			return null;
		}
		
		/// <summary>Gets the meta data value.</summary>
		/// <param name="name">The name.</param>
		/// <returns>The meta data.</returns>
		public object GetMetaDataValue(string name)
		{
			plyMetaData md = GetMetaData(name);
			
			if(md == null)
			{
				return null;
			}

			return md.GetValue();
		}
		
		/// <summary>Sets the meta data value. Creates it if it does not already exist.</summary>
		/// <param name="name">The name.</param>
		/// <param name="val">The value.</param>
		public void SetMetaDataValue(string name, object val)
		{
			plyMetaData md = GetMetaData(name);
			
			if(md == null)
			{
				// metadata doesn't exist yet. add a new instance
				md = new plyMetaData();
				md.name = name;
				
				runtimeMetaData.Add(name, md);
			}

			md.SetValue(val);
		}
	}
}
