using System;
using System.Collections.Generic;
using UnityEngine;
using cyveTra;

namespace cyveTra
{
	/// <summary>Represents a graph. </summary>
	[Serializable]
	public class plyGraph : plyMetaDataInterface
	{
		/// <summary>The unique identifier for this graph.</summary>
		public UniqueID id = new UniqueID ();
		
		/// <summary>The name.</summary>
		public string name = "";
		
		/// <summary>The custom identifier.</summary>
		public string customIdent = "";
		
		/// <summary>The comment.</summary>
		public string comment = "";

		/// <summary>The metadata for this graph and its nodes.</summary>
		public plyMetaData[] metaData = new plyMetaData[0];

		/// <summary>Runtime meta data can be add/removed/edited at runtime. They are stored in this Dictionary.</summary>
		public Dictionary<string, plyMetaData> runtimeMetaData { get; private set; }
		
		/// <summary>The data object that is used to serialize and deserialize our nodes.</summary>
		public plySerializedData data = new plySerializedData();
		
		/// <summary>The nodes.</summary>
		[NonSerialized]
		private List<plyNode> _nodes;
		public List<plyNode> nodes
		{
			get
			{
				if(_nodes == null)
				{
					Deserialize();
				}
				
				return _nodes;
			}
		}

		/// <summary>The start node.</summary>
		[NonSerialized]
		private plyNode _startNode;
		public plyNode startNode
		{
			get
			{
				if(_startNode == null)
				{
					Deserialize();
				}
				
				return _startNode;
			}
		}

		/// <summary>The currently running active game object. This is only valid when non-null and duing a node's OnEnter and OnUpdate.</summary>
		public static GameObject activeGO { get; set; }

		/// <summary>The graph manager that is currently calling this instance.</summary>
		public plyGraphManager owningGraphManager { get; private set; }

		/// <summary>Called when a new instance is created. This sets up a default configuration for a graph.</summary>
		public void OnCreated()
		{
			id = UniqueID.Create();
			_startNode = new plyNode_Start();
			_nodes = new List<plyNode>();
			_nodes.Add(_startNode);
		}

		/// <summary>Called from MonoBehavior.Awake.</summary>
		/// <param name="owningGraphManager">The graph manager that is handling this instance.</param>
		public void Awake(plyGraphManager owningGraphManager)
		{
			this.owningGraphManager = owningGraphManager;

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
			
			for(int i = 0; i < nodes.Count; ++i)
			{
				nodes[i].Awake(this);
			}
		}
		
		/// <summary>Gets the name of the graph.</summary>
		/// <returns>The graph name.</returns>
		public override string ToString ()
		{
			return name;
		}

		/// <summary>Serializes node data. Only call this from editor only code.</summary>
		public void Serialize()
		{
			if(Application.isPlaying)
			{
				return;
			}
			
			// store all outlink ids
			for(int i = 0; i < _nodes.Count; ++i)
			{
				_nodes[i].outLinkIds = new int[_nodes[i].outLinks.Length];
				for(int j = 0; j < _nodes[i].outLinks.Length; ++j)
				{
					_nodes[i].outLinkIds[j] = _nodes[i].outLinks[j] == null ? -1 : _nodes[i].outLinks[j].id;
				}
			}

			// serialize data
			data.Serialize(_nodes);
		}
		
		/// <summary>Deserializes node data.</summary>
		public void Deserialize()
		{
			// the data was already deserialized and cleared out
			if(data == null)
			{
				return;
			}

			// deserialize data
			_nodes = data.Deserialize<plyNode>();
			if(_nodes == null)
			{
				Debug.LogError("Failed to Deserialize node data.");
				_nodes = new List<plyNode>();
			}
			
			_startNode = null;
			for(int i = 0; i < _nodes.Count; ++i)
			{
				if(_startNode == null && _nodes[i].GetType() == typeof(plyNode_Start))
				{
					_startNode = _nodes[i];
				}

				// re-generate outlinks
				_nodes[i].outLinks = new plyNode[_nodes[i].outLinkIds.Length];
				for(int j = 0; j < _nodes[i].outLinkIds.Length; ++j)
				{
					_nodes[i].outLinks[j] = GetNodeById(_nodes[i].outLinkIds[j]);
				}
			}

			// Once the data is deserialized, clear it out since we don't use it anymore
			if(Application.isPlaying && !Application.isEditor)
			{
				data.Cleanup();
				data = null;
			}
		}

		/// <remarks>This is a slow function. It iterates through all nodes.</remarks>
		/// <summary>Gets the node by id.</summary>
		/// <param name="id">The identifier.</param>
		/// <returns>The node on success, null on failure.</returns>
		public plyNode GetNodeById(int id)
		{
			if(id < 0)
			{
				return null;
			}

			for(int i = 0; i < nodes.Count; ++i)
			{
				if(nodes[i].id == id)
				{
					return nodes[i];
				}
			}

			return null;
		}
		
		/// <summary>The offset of the graph view in the editor window.</summary>
		public Vector2 __view_offset = Vector2.zero;
		
		/// <summary>Gets all metadata.</summary>
		/// <returns>Returns a Dictionary containing all metadata.</returns>
		public Dictionary<string, plyMetaData> AllMetaData()
		{
			return runtimeMetaData;
		}

		/// <summary>Gets all metadata.</summary>
		/// <returns>Returns a List containing all metadata.</returns>
		public List<plyMetaData> AllMetaDataList()
		{
			List<plyMetaData> md = new List<plyMetaData>();

			foreach(var kvp in runtimeMetaData)
			{
				md.Add(kvp.Value);
			}

			return md;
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
