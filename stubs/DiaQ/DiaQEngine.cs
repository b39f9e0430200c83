// Stand-in for DiaQ's DiaQEngine (outside library, small working replacement): the scene's dialogue engine, running its graphs on cyveTra's plyGraphManager.
using cyveTra;
using UnityEngine;

namespace DiaQ
{
	public class DiaQEngine : MonoBehaviour
	{
		public static DiaQEngine Instance { get; private set; }

		public plyGraphManager graphManager;

		void Awake()
		{
			Instance = this;
			if (graphManager == null)
			{
				graphManager = GetComponent<plyGraphManager>();
			}
			if (graphManager == null)
			{
				graphManager = gameObject.AddComponent<plyGraphManager>();
			}
		}
	}
}
