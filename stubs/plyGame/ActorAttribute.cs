// Stand-in for plyGame's ActorAttribute (outside library, small working replacement): a max value and a consumable value that tell their listeners when they change.
using System;
using cyveTra;
using UnityEngine;

namespace plyGame
{
	[Serializable]
	public class ActorAttribute
	{
		public UniqueID id = UniqueID.Create();
		public float baseValue;
		public float bonusValue;
		public float levelBonus;

		[SerializeField]
		float consumable;
		[SerializeField]
		int level = 1;

		GeneralCallback onChange;

		public ActorAttribute()
		{
		}

		public ActorAttribute(float value)
		{
			baseValue = value;
			consumable = value;
		}

		public float Value
		{
			get { return baseValue + bonusValue + levelBonus * (level - 1); }
		}

		public float ConsumableValue
		{
			get { return consumable; }
			set
			{
				consumable = value;
				Changed();
			}
		}

		public void LevelChanged(int level)
		{
			this.level = level;
			Changed();
		}

		public void RegisterChangeListener(GeneralCallback callback)
		{
			onChange += callback;
		}

		public void RemoveChangeListener(GeneralCallback callback)
		{
			onChange -= callback;
		}

		// Listeners get (this, { max, current }) as floats.
		void Changed()
		{
			if (onChange != null)
			{
				onChange(this, new object[] { Value, ConsumableValue });
			}
		}
	}
}
