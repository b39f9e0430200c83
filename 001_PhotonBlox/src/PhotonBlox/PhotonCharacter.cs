/*
 * A networked plyGame character: the base of PhotonNPC, and on its own a player's character. It
 * finds its actor, controller and agent on Awake and initialises on Start. A player's character
 * marks itself as its owner's TagObject, and the local player's becomes current, which fires
 * onCurrentCharacter. The actor's skill use and death are re-raised as onUseSkill and onDead.
 * The virtual RPC and order receivers apply what another client decided: movement, skills,
 * targets, death, restore, attributes, level, and a full CharacterSync.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using plyGame;
using cyveTra;

namespace PhotonBlox
{
	public class PhotonCharacter : PhotonObject
	{
		[Serializable]
		public class OnUseSkillEvent : UnityEvent<Skill> { }
		[Serializable]
		public class OnCharacterEvent : UnityEvent<PhotonCharacter> { }

		public static UnityEvent onCurrentCharacter = new UnityEvent();
		private static PhotonCharacter mCurrent = null;
		public static PhotonCharacter current
		{
			get { return mCurrent; }
			private set
			{
				mCurrent = value;
				if (onCurrentCharacter != null) onCurrentCharacter.Invoke();
			}
		}

		public OnUseSkillEvent onUseSkill = new OnUseSkillEvent();
		public OnCharacterEvent onDead = new OnCharacterEvent();

		public List<Skill> skills = new List<Skill>();

		public bool useCrowdManager = false;
		// The next movement received places the character at once.
		public bool firstUpdate = false;
		public int spawnPointId = -1;

		protected Actor actor;
		protected CharacterControllerBase controller;
		protected UnityEngine.NavMeshAgent agent;
		protected UnityEngine.ObstacleAvoidanceType prevAvoidance;
		protected bool isInitalized = false;

		protected override void Awake()
		{
			base.Awake();
			actor = GetComponent<Actor>();
			controller = GetComponent<CharacterControllerBase>();
			agent = GetComponent<UnityEngine.NavMeshAgent>();
			if (agent) prevAvoidance = agent.obstacleAvoidanceType;
		}

		protected override void Start()
		{
			base.Start();
			Init();
		}

		public virtual void Init()
		{
			if (photonView != null && photonView.owner != null)
				photonView.owner.TagObject = gameObject;

			if (photonView != null && photonView.isMine)
				current = this;

			isInitalized = true;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (photonView != null && photonView.owner != null && photonView.owner.TagObject == (object)gameObject)
				photonView.owner.TagObject = null;
		}

		public Skill GetSkill(string skillName)
		{
			return skills.Find(s => s.def.screenName == skillName);
		}

		public void UpdateMovement(Vector3 destination, Vector3 velocity, float speed)
		{
			if (firstUpdate || actor.IsDead())
			{
				firstUpdate = false;
				transform.position = destination;
			}
			else
			{
				controller.RequestMoveTo(destination, false);
			}
		}

		void OnUsesSkill(Skill skill)
		{
			if (onUseSkill != null) onUseSkill.Invoke(skill);
		}

		protected virtual void OnActorDeath()
		{
			if (onDead != null) onDead.Invoke(this);
		}

		protected virtual void OnPhotonInstantiate(PhotonMessageInfo info)
		{
		}

		protected virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			if (stream.isWriting)
			{
				stream.SendNext(transform.position);
				stream.SendNext(transform.rotation);
			}
			else
			{
				transform.position = (Vector3)stream.ReceiveNext();
				transform.rotation = (Quaternion)stream.ReceiveNext();
			}
		}

		public virtual void DoSkill(string skillName)
		{
			Skill skill = GetSkill(skillName);
			if (skill != null)
				actor.QueueSkillForExecution(skill);
		}

		public virtual void ClearTarget()
		{
			controller.SelectTarget(null);
		}

		// target is a PhotonObject instance id.
		public virtual void SetTarget(string target)
		{
			PhotonObject obj = PhotonObject.FindInstanceById(target);
			controller.SelectTarget(obj == null ? null : obj.gameObject);
		}

		public virtual void ActorDeath()
		{
			if (!actor.IsDead())
				actor.actorClass.HP.ConsumableValue = 0;
		}

		public virtual void ActorRestore()
		{
			actor.actorClass.HP.ConsumableValue = actor.actorClass.HP.Value;
		}

		public virtual void AttributeChange(string name, float consumableValue, float bonusValue)
		{
			ActorAttribute attribute = actor.actorClass.GetAttribute(new UniqueID(name));
			if (attribute != null)
			{
				attribute.bonusValue = bonusValue;
				attribute.ConsumableValue = consumableValue;
			}
		}

		protected virtual void LevelChange(int level)
		{
			actor.actorClass.currLevel = level;
			gameObject.SendMessage("OnLevelChanged", level, SendMessageOptions.DontRequireReceiver);
		}

		// Each entry of attributes is an Attribute order payload { name, consumable, bonus }.
		public virtual IEnumerator CharacterSync(bool smootMove, Vector3 position, Quaternion rotation, object[] attributes, int level, string factionData, bool isDead, float moveSpeed, float turnSpeed, string lastHpInfluence, string target)
		{
			while (!isInitalized)
				yield return null;

			if (!smootMove)
				firstUpdate = true;
			UpdateMovement(position, Vector3.zero, moveSpeed);
			transform.rotation = rotation;

			LevelChange(level);
			for (int i = 0; attributes != null && i < attributes.Length; i++)
			{
				object[] a = (object[])attributes[i];
				AttributeChange((string)a[0], (float)a[1], (float)a[2]);
			}

			if (isDead) ActorDeath();

			if (string.IsNullOrEmpty(target)) ClearTarget();
			else SetTarget(target);
		}
	}
}
