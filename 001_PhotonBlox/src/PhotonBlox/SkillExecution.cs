/*
 * Shows a cast bar for the local character's skills. Awake registers the singleton and listens for
 * the current character, until OnDestroy. Setup moves Show (skill use) and Hide (death) from the
 * previous character to the current one. Show fills the slider linearly over the skill's execution
 * time and then fades out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using plyGame;

namespace PhotonBlox
{
		/// <summary>
		/// Show to the players the executation time of the skill.
		/// </summary>
		[RequireComponent(typeof(CanvasGroup))]
		public class SkillExecution : MonoBehaviour
		{
				public static SkillExecution instance{ get; private set; }

				public Slider bar;
				public Text skillName;
				public string format = "Casting: {0}";
				/// <summary>
				/// In seconds; a skill whose executionTimeout is below this never shows the bar.
				/// </summary>
				public float minExecutionTime = 1.0f;

				CanvasGroup group;
				PhotonCharacter character;

				void Awake ()
				{
						instance = this;
						group = GetComponent<CanvasGroup> ();
						group.alpha = 0;

						PhotonCharacter.onCurrentCharacter.AddListener (Setup);
				}

				void OnDestroy ()
				{
						PhotonCharacter.onCurrentCharacter.RemoveListener (Setup);
				}

				void Setup ()
				{
						if (character != null) {
								character.onUseSkill.RemoveListener (Show);
								character.onDead.RemoveListener (OnDead);
						}
						character = PhotonCharacter.current;
						character.onUseSkill.AddListener (Show);
						character.onDead.AddListener (OnDead);
				}

				void OnDead (PhotonCharacter ch)
				{
						Hide ();
				}

				public void Hide ()
				{
						group.DOKill ();
						group.DOFade (0, 0.5f);
				}

				public void Show (Skill sk)
				{
						if (sk.executionTimeout >= minExecutionTime) {
								// Killing the running tweens first stops an earlier fade or bar
								// fill from overriding the new one.
								group.DOKill ();
								group.alpha = 1;
								skillName.text = !string.IsNullOrEmpty (format) ? string.Format (format, sk.def.screenName) : sk.def.screenName;
								bar.value = 0;

								bar.DOKill ();
								bar.DOValue (1, sk.executionTimeout).SetEase (Ease.Linear).OnComplete (Hide);
						}
				}

		}
}
