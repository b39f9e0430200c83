// Stand-in for plyGame's Item (outside library, small working replacement): an item object, created as a copy of its definition in ItemsAsset.
using brimeNix;
using cyveTra;
using UnityEngine;

namespace plyGame
{
	public class Item : MonoBehaviour
	{
		public enum ItemLocation
		{
			Ground,
			Equipped
		}

		public UniqueID prefabId = UniqueID.Create();
		public int maxStack = 1;
		public ItemLocation location;
		public plyBlox blox;
		public PersistableObject persistObj;

		void Awake()
		{
			blox = GetComponent<plyBlox>();
			persistObj = GetComponent<PersistableObject>();
		}

		// Drop effect, direction, delay and rigidbody are visual and not played here.
		public static Item CreateItem(UniqueID prefabId, ItemLocation location, Vector3 position, Quaternion rotation, GameObject owner = null,
			bool dropEffect = false, Vector3 forward = default(Vector3), int delayCounter = 0, bool useRigidbody = false)
		{
			Item definition = ItemsAsset.Instance.GetDefinition(prefabId);
			if (definition == null)
			{
				Debug.LogError("[Item] No item definition with id " + prefabId);
				return null;
			}
			Item item = Instantiate(definition, position, rotation);
			item.location = location;
			return item;
		}
	}
}
