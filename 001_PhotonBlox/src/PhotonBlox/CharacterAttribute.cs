/*
 * Binds one plyGame actor attribute, such as health or experience, to an optional UI slider and
 * text label and keeps them current. Init finds the attribute on the actor, draws it once and
 * subscribes to its changes. Each change then raises onAttributeChange and redraws, and Clear
 * undoes the subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using plyGame;
using cyveTra;

namespace PhotonBlox
{
	[Serializable]
	public class CharacterAttribute
	{
		[Serializable]
		public class AttributeEvent : UnityEvent<plyGame.ActorAttribute> {}

		public int index = -1;
		public string name = "Undefined";
		public AttributeEvent onAttributeChange = new AttributeEvent();
		public UnityEngine.UI.Slider slider;
		public UnityEngine.UI.Text text;
		public cyveTra.UniqueID id = cyveTra.UniqueID.Empty;
		public string format = "{0} / {1}";

		private bool isXP;
		private plyGame.Actor actor;
		private plyGame.ActorAttribute attribute;
		private int prevLevel;

		/// <summary>
		/// Initialize this instance with the specified actor.
		/// </summary>
		/// <param name="actor">Actor.</param>
		public void Init(plyGame.Actor actor)
		{
			this.actor = actor;
			// Experience is compared by id because it is taken from actorClass.XP rather than
			// looked up through GetAttribute.
			this.isXP = id == actor.actorClass.XP.id;

			// get attribute
			if (isXP) 
				this.attribute = actor.actorClass.XP;
			else
				this.attribute = actor.actorClass.GetAttribute(id);

			// update
			Update(this.attribute);

			// register change listener
			this.attribute.RegisterChangeListener(OnChange);
		}

		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear()
		{
			// Clear assumes Init ran first, since it uses the attribute that Init looked up.
			onAttributeChange.RemoveAllListeners();
			this.attribute.RemoveChangeListener(OnChange);
			this.attribute = null;
			this.actor = null;
		}

		/// <summary>
		/// Returns the name of this CharacterAttribute
		/// </summary>
		/// <returns>The string.</returns>
		public override string ToString()
		{
			return this.name;
		}

		/// <summary>
		/// Updates the level of the attribute.
		/// </summary>
		/// <param name="level">Level.</param>
		public void UpdateLevel(int level)
		{
			this.attribute.LevelChanged(level);
			Update(this.attribute);
		}

		/// <summary>
		/// Update the specified at.
		/// </summary>
		/// <param name="at">At.</param>
		private void Update(plyGame.ActorAttribute at)
		{
			if (this.slider != null)
			{
				if (isXP)
					this.slider.value = at.Value / this.actor.actorClass.LevelToXP(this.actor.actorClass.currLevel + 1);
				else
					this.slider.value = at.ConsumableValue / at.Value;
			}

			if (this.text != null)
			{
				if (isXP)
					this.text.text = string.Format(this.format, at.Value, this.actor.actorClass.LevelToXP(this.actor.actorClass.currLevel + 1));
				else
					this.text.text = string.Format(this.format, at.ConsumableValue, at.Value);
			}
		}

		/// <summary>
		/// Raises the change event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="args">Arguments.</param>
		private void OnChange(object sender, object[] args)
		{
			plyGame.ActorAttribute a = sender as plyGame.ActorAttribute;

			// Listeners hear of the change before the UI is redrawn.
			if (this.onAttributeChange != null)
				this.onAttributeChange.Invoke(a);

			Update(a);
		}
	}
}
