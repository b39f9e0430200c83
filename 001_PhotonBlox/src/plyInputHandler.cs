/*
 * Marks plyGame input as handled on any frame where the pointer, or a touch that just began, is
 * over a UI element, so that the tap does not also act in the game world.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using plyGame;

public class plyInputHandler : MonoBehaviour
{
		public void Update ()
		{
				// if there is at least 1 touch, and this touch just began
				if (Input.touchCount > 0) {
						if (Input.GetTouch(0).phase == TouchPhase.Began) {
								if (EventSystem.current != null && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)) {
										Debug.Log("plyInput");
										plyGame.plyInput.MouseInputHandled = true;
								}
						}

				}

				if(EventSystem.current != null && EventSystem.current.IsPointerOverGameObject())
					plyGame.plyInput.MouseInputHandled = true;
		}

}
