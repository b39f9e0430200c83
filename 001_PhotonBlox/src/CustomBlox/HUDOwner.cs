/*
 * Re-exposes an actor's messages as UnityEvents that other components subscribe to: skill use,
 * target selection and clearing, level change, death, restore and readiness. When the actor
 * belonging to the local player becomes ready, its HUDOwner becomes the static current owner and
 * onCurrent fires, so displays can react to the player's owner appearing.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using plyGame;

namespace CustomBlox
{
    [RequireComponent(typeof(Actor))]
    public class HUDOwner : MonoBehaviour
    {
        public static UnityEvent onCurrent = new UnityEvent();
        private static HUDOwner mCurrent = null;
        public static HUDOwner current
        {
            get { return mCurrent; }
            // Every assignment, even of the same owner, invokes onCurrent, so listeners run on
            // each assignment.
            private set
            {
                mCurrent = value;
                if (onCurrent != null) onCurrent.Invoke();
            }
        }

        /// <summary>
        /// Concrete subclasses of the generic UnityEvent so that the events can be serialized and
        /// edited in the Inspector.
        /// </summary>
        [Serializable]
        public class OnUseSkillEvent : UnityEvent<Skill> { }
        [Serializable]
        public class OnTargetEvent : UnityEvent<Targetable> { }
        [Serializable]
        public class OnLevelUpEvent : UnityEvent<int> { }
        [Serializable]
        public class OnCharacterStateEvent : UnityEvent<Actor> { }

        public OnCharacterStateEvent onActorReady = new OnCharacterStateEvent();
        public OnUseSkillEvent onUseSkill = new OnUseSkillEvent();
        public OnTargetEvent onTargetSelected = new OnTargetEvent();
        public OnTargetEvent onTargetCleared = new OnTargetEvent();
        public OnLevelUpEvent onLevelUp = new OnLevelUpEvent();
        public OnCharacterStateEvent onDead = new OnCharacterStateEvent();
        public OnCharacterStateEvent onRestore = new OnCharacterStateEvent();

        public TextHUD textHUD = null;

        private Actor mActor = null;
        /// <summary>
        /// Caches the Actor lookup; RequireComponent ensures that an Actor exists on the same
        /// object.
        /// </summary>
        public Actor actor
        {
            get
            {
                if (mActor == null)
                {
                    mActor = GetComponent<Actor>();
                }
                return mActor;
            }
        }

        void OnUsesSkill(Skill skill)
        {
            if (onUseSkill != null) onUseSkill.Invoke(skill);
        }

        void OnTargetCleared(Targetable target)
        {
            if (onTargetCleared != null) onTargetCleared.Invoke(target);
        }

        void OnTargetSelected(Targetable target)
        {
            if (onTargetSelected != null) onTargetSelected.Invoke(target);
        }

        void OnLevelChanged(int level)
        {
            if (onLevelUp != null) onLevelUp.Invoke(level);
        }

        protected virtual void OnActorDeath()
        {
            if (onDead != null) onDead.Invoke(actor);
        }

        protected virtual void OnActorRestored()
        {
            if (onRestore != null) onRestore.Invoke(actor);
        }

        void OnActorReady()
        {
            // Only the actor whose PlayerBaseController is Player.Instance becomes current; other
            // actors just raise onActorReady.
            if (Player.Instance == GetComponent<PlayerBaseController>())
            {
                current = this;
            }
            if (onActorReady != null) onActorReady.Invoke(actor);
        }
    }
}
