// Stand-in for the Unity engine's Component (host program, not rebuilt): a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;

		public GameObject gameObject
		{
			get { return go; }
		}

		public Transform transform
		{
			get { return go.transform; }
		}

		public string tag
		{
			get { return go.tag; }
		}

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}
	}
}
