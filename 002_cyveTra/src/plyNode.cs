using System;
using System.Collections.Generic;
using UnityEngine;

namespace cyveTra
{
	/// <summary>A Node, which represents an action.</summary>
	public class plyNode : plyMetaDataInterface
	{
		/// <summary>Return codes used in node updates.</summary>
		public enum ReturnCode
		{
			/// <summary>Continue the graph.</summary>
			Continue = -1,
			
			/// <summary>Waiting for data before continuing.</summary>
			WaitingForData = -2,
			
			/// <summary>Stop executing the graph.</summary>
			Stop = -3,
		};
		
		/// <summary>(RUNTIME) The outlinks.</summary>
		[NonSerialized]
		public plyNode[] outLinks = new plyNode[0];
		
		/// <summary>(SERIALIZED) The outlink ids.</summary>
		public int[] outLinkIds = new int[0];
		
		/// <summary>(SERIALIZED) The identifier..</summary>
		public int id = -1;
		
		/// <summary>The custom identifier.</summary>
		public string customIdent = "";
		
		/// <summary>The comment.</summary>
		public string comment = "";
		
		/// <summary>True to show comments in the editor.</summary>
		public bool showComment = true;
		
		/// <summary>The metadata.</summary>
		public plyMetaData[] metaData = new plyMetaData[0];
		
		/// <summary>Quick access to the owning graph.</summary>
		public plyGraph owningGraph { get; private set; }
		
		/// <summary>Gets or sets the editor node.</summary>
		public object __node_ed { get; set; }
		
		/// <summary>Runtime importing/exporting data.</summary>
		public Dictionary<string, plyMetaData> runtimeMetaData { get; private set; }
		
		/// <summary>Editor Only Field. The rect.</summary>
		public Rect __rect;
		
		/// <summary>Gets or sets the number of out links at the time of creation.</summary>
		/// <remarks>This is used by the editor for dynamic connection lists.</remarks>
		public int __outlinks_offset { get; set; }
		
		/// <summary>This is called from MonoBehavior.Awake.</summary>
		/// <param name="owningGraph">The owning graph.</param>
		public void Awake(plyGraph owningGraph)
		{
			this.owningGraph = owningGraph;
			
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
		}
		
		/// <summary>Logs an error to the console.</summary>
		/// <param name="message">The message.</param>
		public void LogError(string message)
		{
			Debug.LogError(string.Format ("[{0}]: {1}", PrettyName(), message));
		}
		
		/// <summary>Logs a warning to the console.</summary>
		/// <param name="message">The message.</param>
		public void LogWarning(string message)
		{
			Debug.LogWarning(string.Format ("[{0}]: {1}", PrettyName(), message));
		}

		/// <summary>Gets the pretty name of this node.</summary>
		/// <returns>The pretty name of this node.</returns>
		public virtual string PrettyName()
		{
			return "unknown";
		}
		
		/// <summary>Called when the node is being added to a plyGraph.</summary>
		public virtual void OnAddedToGraph()
		{
			__rect = new Rect(0, 0, 100, 40);
			outLinkIds = new int[InitOutlinkCount()];
			outLinks = new plyNode[InitOutlinkCount()];
			
			for(int i = 0; i < outLinkIds.Length; ++i)
			{
				outLinkIds[i] = -1;
				outLinks[i] = null;
			}
		}

		/// <summary>The initial number of out link slots for this node.</summary>
		/// <returns>The initial number of out link slots for this node.</returns>
		public virtual int InitOutlinkCount()
		{
			return 1;
		}
		
		/// <summary>Deep-copies this instance into the specified node.</summary>
		/// <param name="n">The node to receive a deep-copy of this node.</param>
		public virtual void CopyTo(plyNode n)
		{
			n.customIdent = customIdent;
			n.comment = comment;
			n.showComment = showComment;
			
			n.outLinks = new plyNode[outLinks.Length];
			n.outLinkIds = new int[outLinkIds.Length];
			
			n.metaData = new plyMetaData[metaData.Length];

			for(uint i = 0; i < outLinks.Length; ++i)
			{
				n.outLinks[i] = null;
			}
			
			for(uint i = 0; i < outLinkIds.Length; ++i)
			{
				n.outLinkIds[i] = -1;
			}

			for(uint i = 0; i < metaData.Length; ++i)
			{
				n.metaData[i] = metaData[i].Copy();
			}
		}

		/// <summary>Called when the graph arrives at this node.</summary>
		/// <returns>The outlink index to follow, or a negative value for a return code.</returns>
		public virtual int Enter()
		{
			return (int)ReturnCode.Stop;
		}
		
		/// <summary>Called when the graph continues execution on a node.</summary>
		/// <returns>The outlink index to follow, or a negative value for a return code.</returns>
		public virtual int Update()
		{
			return (int)ReturnCode.Stop;
		}
		
		/// <summary>Receives an arbitrary data used for waiting nodes.</summary>
		/// <param name="data">The data.</param>
		/// <remarks>Not all nodes need to handle this</remarks>
		public virtual void ReceiveData(object data)
		{}
		
		/// <summary>Gets paths to strings that are used by this node.</summary>
		/// <returns>The strings.</returns>
		public virtual List<LanguageString> GetStrings(LanguagesAsset languagesAsset)
		{
			return null;
		}
		
		/// <summary>Updates the strings.</summary>
		public virtual void UpdateStrings()
		{}
		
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
