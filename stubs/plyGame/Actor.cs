// Stand-in for plyGame's Actor (outside library, small working replacement): class, factions and skill queue; dead at zero HP, telling its object by messages.
using System.Collections.Generic;
using UnityEngine;

namespace plyGame
{
	public class Actor : Targetable
	{
		public ActorClass actorClass;
		public List<ActorFaction> factions = new List<ActorFaction>();
		public ActorStatus statusTowardsPlayer = ActorStatus.Neutral;
		public Skill queuedSkill;

		bool dead;

		void Start()
		{
			if (actorClass != null)
			{
				dead = IsDead();
				actorClass.HP.RegisterChangeListener(OnHPChange);
			}
			gameObject.SendMessage("OnActorReady", SendMessageOptions.DontRequireReceiver);
		}

		// A queued skill is used on the next frame.
		void Update()
		{
			if (queuedSkill != null)
			{
				Skill skill = queuedSkill;
				queuedSkill = null;
				gameObject.SendMessage("OnUsesSkill", skill, SendMessageOptions.DontRequireReceiver);
			}
		}

		void OnHPChange(object sender, object[] args)
		{
			if (IsDead() != dead)
			{
				dead = !dead;
				gameObject.SendMessage(dead ? "OnActorDeath" : "OnActorRestored", SendMessageOptions.DontRequireReceiver);
			}
		}

		public bool IsDead()
		{
			return actorClass != null && actorClass.HP.ConsumableValue <= 0f;
		}

		// Without replace, a skill already queued stays.
		public void QueueSkillForExecution(Skill skill, bool replace = false)
		{
			if (queuedSkill == null || replace)
			{
				queuedSkill = skill;
			}
		}

		public void ClearQueuedSkill()
		{
			queuedSkill = null;
		}

		// The stand-in keeps one status: the one towards the player.
		public ActorStatus HighestStatusToTarget(Actor target)
		{
			return statusTowardsPlayer;
		}

		public string ObjectPrettyName()
		{
			return gameObject.name;
		}
	}
}
