// Stand-in for plyGame's EquipmentSlots (outside library, small working replacement): the items a character has equipped.
using System.Collections.Generic;
using UnityEngine;

namespace plyGame
{
	public class EquipmentSlots : MonoBehaviour
	{
		public List<EquippedItem> items = new List<EquippedItem>();
	}
}
