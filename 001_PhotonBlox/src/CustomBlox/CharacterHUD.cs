/*
 * Drives a floating name, level and health display for one actor. Setup must run first: it stores
 * the options, finds or adds the actor's HUDOwner, hooks its level-up and optional death and
 * restore events, and starts DoSetup. DoSetup waits for the actor's class data before subscribing
 * to HP changes. The name colour comes from the faction or from the relation to the player's
 * current HUDOwner, and it is refreshed whenever that owner changes. With showOnTarget the display
 * stays hidden until the player's HUDOwner selects this actor as its target.
 */
using System.Collections;
using Events = UnityEngine.Events;
using UnityEngine;

namespace CustomBlox
{
    public class CharacterHUD : FollowObject
    {
        public bool changeColorByFaction = false;
        public bool showOnTarget = false;
        public bool hideIfDead = false;
        public UnityEngine.UI.Text nameText = null;
        public UnityEngine.UI.Text levelText = null;
        public UnityEngine.UI.Slider hpBar = null;

        public string factionColorProperty = "nameColor";

        private plyGame.Actor actor = null;
        private HUDOwner hud = null;
        // The owner whose target events SetupTarget hooked, and the hooks, for OnDestroy to remove.
        private HUDOwner targetOwner = null;
        private Events.UnityAction<plyGame.Targetable> onSelected = null, onCleared = null;

        void Awake()
        {
            // Recolours the name each time a new current HUDOwner is set.
            HUDOwner.onCurrent.AddListener(UpdateColor);
        }

        public void Setup(plyGame.Actor actor, bool showName, bool showLevel, bool showBar, bool dontUpdatePostion, 
            bool hideIfDead, bool showOnTarget, bool changeColorByFaction)
        {
            this.showOnTarget = showOnTarget;
            this.actor = actor;
            this.target = actor.transform;
            this.dontUpdatePostion = dontUpdatePostion; 
            this.hideIfDead = hideIfDead;
            this.changeColorByFaction = changeColorByFaction;
            
            hud = actor.GetComponent<HUDOwner>();
            // Reuses an existing HUDOwner on the actor, so several displays can share one set of
            // events.
            if (hud == null) hud = actor.gameObject.AddComponent<HUDOwner>();
            
            // Death and restore hooks are added only when the display must hide on death;
            // OnDestroy checks the same flag to decide what to unsubscribe.
            if (hideIfDead)
            {
                hud.onDead.AddListener(OnDead);
                hud.onRestore.AddListener(OnRestore);
            }
            hud.onLevelUp.AddListener(OnLevelUp);
            
            if (nameText)
            {
                nameText.text = actor.ObjectPrettyName();
                nameText.gameObject.SetActive(showName);
            }
            gameObject.name = "[HUD] " + actor.ObjectPrettyName();

            if (levelText)
            {
                levelText.gameObject.SetActive(showLevel);
            }

            if (hpBar)
            {
                hpBar.gameObject.SetActive(showBar);
            }
            StartCoroutine(DoSetup());
        }

        IEnumerator DoSetup()
        {
            if (actor)
            {
                while(actor.actorClass == null) yield return null;

                actor.actorClass.HP.RegisterChangeListener(OnHPChange);

                if (levelText)
                {
                    levelText.text = actor.actorClass.currLevel + string.Empty;
                }
            }
            yield return new WaitForEndOfFrame();

            UpdateColor();

            // Target mode turns position updates on, turns distance hiding off and keeps the
            // display hidden until its actor is selected.
            if (showOnTarget)
            {
                dontUpdatePostion = false;
                hideByDistance = false;
                forceHide = true;
                Hide();
                
                // If no player HUDOwner exists yet, the target hooks are attached later, when
                // onCurrent fires.
                if (HUDOwner.current == null)
                {
                    HUDOwner.onCurrent.AddListener(SetupTarget);
                }
                else
                {
                    SetupTarget();
                }
            }

            this.enabled = true;
        }

        void SetupTarget()
        {
            // A repeated assignment of the same owner adds no duplicate hooks.
            if (targetOwner == HUDOwner.current) return;
            targetOwner = HUDOwner.current;
            HUDOwner.current.onTargetSelected.AddListener(onSelected = (t) =>
            {
                var other = t.GetComponent<plyGame.Actor>();
                // Only selecting or clearing this display's own actor shows or hides it; other
                // targets are ignored.
                if (other == actor)
                {
                    enabled = true;
                    forceHide = false;
                    Show();
                }
            });
            HUDOwner.current.onTargetCleared.AddListener(onCleared = (t) =>
            {
                var other = t.GetComponent<plyGame.Actor>();
                if (other == actor)
                {
                    enabled = false;
                    forceHide = true;
                    Hide();
                }
            });
        }

        void OnDead(plyGame.Actor ch)
        {   
            forceHide = true;
            enabled = false;
        }

        void OnRestore(plyGame.Actor ch)
        {
            forceHide = false;
            enabled = true;
        }

        void OnLevelUp(int level)
        {
            actor.actorClass.HP.LevelChanged(level);

            if (hpBar)
            {
                // The bar value is the actor's ConsumableValue divided by its Value.
                hpBar.value = actor.actorClass.HP.ConsumableValue / actor.actorClass.HP.Value;
            }
            if (levelText)
            {
                levelText.text = actor.actorClass.currLevel + string.Empty;
            }
        }

        /// <summary>
        /// Priority order: the faction colour when that option is on; otherwise the global
        /// "PlayerColor" for the current player's own actor, or a variable named after the highest
        /// status toward the player plus "Color"; and with no current owner, statusTowardsPlayer
        /// plus "Color".
        /// </summary>
        void UpdateColor()
        {
            // Setup allows a display without a name text; there is nothing to colour then.
            if (!nameText) return;

            if (changeColorByFaction && actor != null)
            {
                // Reads only the first faction, and expects its variable to hold a Color.
                nameText.color = (Color)actor.factions[0].GetFactionVarValue(factionColorProperty, actor.factions[0]);
            }
            else if (HUDOwner.current != null)
            {
                nameText.color = (HUDOwner.current.GetComponent<plyGame.Actor>() == actor) ? 
                    (Color)plyGame.GameGlobal.BloxGlobal.GetVarValue("PlayerColor") :
                    (Color)plyGame.GameGlobal.BloxGlobal.GetVarValue(actor.HighestStatusToTarget(HUDOwner.current.actor) + "Color");
            }
            else
            {
                nameText.color = (Color)plyGame.GameGlobal.BloxGlobal.GetVarValue(actor.statusTowardsPlayer + "Color");
            }
        }

        void OnDestroy()
        {
            // Mirrors the subscriptions made in Awake, DoSetup, SetupTarget and Setup.
            HUDOwner.onCurrent.RemoveListener(UpdateColor);
            HUDOwner.onCurrent.RemoveListener(SetupTarget);
            if (targetOwner)
            {
                targetOwner.onTargetSelected.RemoveListener(onSelected);
                targetOwner.onTargetCleared.RemoveListener(onCleared);
            }
            if (hideIfDead)
            {
                hud.onDead.RemoveListener(OnDead);
                hud.onRestore.RemoveListener(OnRestore);
            }
            hud.onLevelUp.RemoveListener(OnLevelUp);

            if (actor && actor.actorClass != null)
            {
                actor.actorClass.HP.RemoveChangeListener(OnHPChange);
            }
        }

        void OnHPChange(object sender, object[] args)
        {
            if (hpBar)
            {
                // args[0] is read as the maximum and args[1] as the current value, both unboxed as
                // float; e.g. 30 of 120 gives 0.25.
                hpBar.value = (float)args[1] / (float)args[0];
            }
        }
    }
}
