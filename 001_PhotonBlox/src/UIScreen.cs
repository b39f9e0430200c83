/*
 * Static Show instantiates a screen from its ScreenManager template and parents it under a shared
 * root canvas unless the screen has its own Canvas. It then fades the screen in with DOTween
 * through its CanvasGroup. Open screens stay in activeScreens by ID until their fade-out
 * completes. A static history of non-persistent IDs lets GoBack reopen the previous screen.
 * Instance helpers fill text fields and button actions by array position.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

[RequireComponent(typeof(CanvasGroup))]
public class UIScreen : MonoBehaviour
{
    #region Members

    /// <summary>
    /// Shared by all screens, and fired after every static Show, whether the screen was created or
    /// reused.
    /// </summary>
    public static UnityEvent onScreenChange = new UnityEvent();

    [HideInInspector] public string id;
    private static Canvas mCanvas;

    [Header("Content")]
    public TextMeshProUGUI[] textContent;
    public Button[] buttons;
    public GameObject[] content;

    [Header("Custom Content")]
    [HideInInspector] public bool isPersistent;

    private CanvasGroup mGroup;

    [Header("Animation")]
    [Range(0, 3)]
    public float fadeInSpeed = 1;
    [Range(0, 3)]
    public float fadeOutSpeed = 1;
    public Ease easing = Ease.OutExpo;

    /// <summary>
    /// The screen most recently passed to static Show. GetLastScreen skips history entries that
    /// equal its id.
    /// </summary>
    public static UIScreen current { get; private set; }

    /// <summary>
    /// Keyed by screen ID. An entry stays here while its fade-out runs and is removed only when
    /// that fade completes.
    /// </summary>
    private static Dictionary<string, UIScreen> activeScreens = new Dictionary<string, UIScreen>();
    /// <summary>
    /// Screen IDs in the order they were shown, appended on every non-persistent Show, repeats
    /// included. Entries are never popped when going back.
    /// </summary>
    private static List<string> history = new List<string>();
    
    #endregion

    /// <summary>
    /// True if the screen is currently being displayed.
    /// </summary>
    public bool isVisible
    {
        // Persistent screens always report false, so the instance Hide, and therefore HideAll,
        // leaves them open.
        get { return gameObject != null && (gameObject.activeInHierarchy || group.alpha > 0) && !isPersistent; }
    }

    /// <summary>
    /// True if the screen is currently hidden.
    /// </summary>
    public bool isHidden
    {
        get { return !gameObject.activeInHierarchy || group.alpha.Equals(0f); }
    }

    /// <summary>
    /// Reference to this screens canvas group.
    /// </summary>
    public CanvasGroup group
    {
        get
        {
            if (mGroup == null)
            {
                mGroup = GetComponent<CanvasGroup>();
            }

            return mGroup;
        }
    }

    /// <summary>
    /// The current root screen canvas.
    /// </summary>
    public static Canvas canvas
    {
        get
        {
            // The result is cached after the first search, which takes the first Canvas found that
            // carries no UIScreen, so a screen's own canvas is never chosen. If no canvas
            // qualifies, the field stays null and the search repeats on the next access.
            if (mCanvas == null)
            {
                var i = 0;
                var cans = FindObjectsOfType<Canvas>();
                var count = cans.Length;

                for (; i < count; i++)
                {
                    if (cans[i].GetComponent<UIScreen>() == null)
                    {
                        mCanvas = cans[i];
                        break;
                    }
                }
            }

            return mCanvas;
        }
    }

    /// <summary>
    /// Handles opening fade.
    /// </summary>
    public virtual void Show()
    {
        // Killing running tweens without completing them stops a pending fade-out, so its callback
        // never removes or destroys a screen that is reopened mid-fade. A fade-out had switched the
        // content off, so after a kill the content is switched back on.
        if (group.DOKill(false) > 0)
        {
            ToggleContent(true);
        }
        gameObject.SetActive(true);
        group.DOFade(1, fadeInSpeed).SetEase(easing);
    }

    /// <summary>
    /// Handles closing fade and destroys the object at the end, unless showing as a persistent screen.
    /// </summary>
    public virtual void Hide()
    {
        if(isVisible)
        {
            ForceHide();
        }
    }

    /// <summary>
    /// Handles closing fade and destroys the object at the end.
    /// </summary>
    public virtual void ForceHide()
    {
        // Content objects switch off at once; only the CanvasGroup alpha animates.
        var i = 0;
        var count = content.Length;

        for (; i < count; i++)
        {
            content[i].SetActive(false);
        }

        group.DOFade(0, fadeOutSpeed).SetEase(easing).OnComplete(delegate
        {
            // We need to remove this screen before destroying the object incase an animation is baking for a new screen
            activeScreens.Remove(id);
            Destroy(gameObject);
        });
    }

    /// <summary>
    /// Sets if screen content is active.
    /// </summary>
    public virtual void ToggleContent(bool isActive)
    {
        var i = 0;
        var count = content.Length;

        for (; i < count; i++)
        {
            content[i].SetActive(isActive);
        }
    }

    /// <summary>
    /// Set text fields in order.
    /// </summary>
    public virtual void SetText(params string[] text)
    {
        // Values are matched to textContent by position. Extra values are ignored, and fields
        // beyond the given count keep their text, so three strings on two fields drop the third.
        var i = 0;
        var count = text.Length;

        for (; i < count; i++)
        {
            if(i < textContent.Length)
            {
                textContent[i].text = text[i];
            }
        }
    }

    /// <summary>
    /// Set text fields in order.
    /// </summary>
    public virtual void SetText(params int[] text)
    {
        // Uses the same positional rule as the string overload, writing each number through the
        // TextMesh Pro format overload.
        var i = 0;
        var count = text.Length;

        for (; i < count; i++)
        {
            if(i < textContent.Length)
            {
                textContent[i].SetText("{0}", text[i]);
            }
        }
    }

    /// <summary>
    /// Set text fields in order.
    /// </summary>
    public virtual void SetText(params float[] text)
    {
        var i = 0;
        var count = text.Length;

        for (; i < count; i++)
        {
            if (i < textContent.Length)
            {
                textContent[i].SetText("{0}", text[i]);
            }
        }
    }

    /// <summary>
    /// Set button actions in order.
    /// </summary>
    public virtual void SetActions(params UnityAction[] actions)
    {
        // Each button's listeners are replaced, not added to. Buttons beyond the number of actions
        // keep whatever listeners they had.
        var i = 0;
        var count = actions.Length;

        for (; i < count; i++)
        {
            if (i < buttons.Length)
            {
                buttons[i].onClick.RemoveAllListeners();
                buttons[i].onClick.AddListener(actions[i]);
            }
        }
    }

    public virtual void ClearActions()
    {
        // RemoveAllListeners removes runtime listeners, such as those added by SetActions.
        // Listeners set in the Inspector are persistent and stay.
        var i = 0;
        var count = buttons.Length;

        for (; i < count; i++)
        {
            buttons[i].onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Open a screen.
    /// </summary>
    public static UIScreen Show(string id, bool hideOthers)
    {
        // Hiding runs before the lookup. So when Show gets an ID that is already open, HideAll
        // starts that screen's fade-out, and the reuse branch below cancels it and restores its
        // content through the instance Show.
        if(hideOthers)
        {
            HideAll();
        }

        // An ID that is still fading out is still in activeScreens, so it is reused rather than
        // instantiated again.
        if(!activeScreens.ContainsKey(id))
        {
            // Find correct screen
            var template = ScreenManager.Get(id);
            var screen = Instantiate(template.Object);

            screen.isPersistent = template.Persistent;
            screen.id = id;
            
            // Create a root canvas if one isn't found
            if (screen.GetComponent<Canvas>() == null)
            {
                screen.gameObject.name = string.Format("Screen [{0}]", id);
                screen.transform.SetParent(canvas.transform, false);
            }
            else
            {
                screen.gameObject.name = string.Format("Canvas [{0}]", id);
            }

            if(screen)
            {
                activeScreens.Add(id, screen);
                screen.Show();
                current = screen;

                // For persistent screens we don't add the history because they are
                // not part of the game flow screens.
                if(!current.isPersistent)
                {
                    AddHistory(current.id);
                }

                // Notify subscribers
                if(onScreenChange != null)
                {
                    onScreenChange.Invoke();
                }

                return current;
            }
            else
            {
                Debug.LogWarningFormat("Could not find Screen with id [{0}].", id);
                current = screen;

                if (!current.isPersistent)
                {
                    AddHistory(current.id);
                }

                // Notify subscribers
                if (onScreenChange != null)
                {
                    onScreenChange.Invoke();
                }

                return current;
            }
        }
        else
        {
            // On the reuse path, the existing instance becomes current and is added to history
            // again, so reopening the same ID records a duplicate entry.
            current = activeScreens[id];
            
            if(!current.isPersistent)
            {
                AddHistory(current.id);
            }
            
            current.Show();

            // Notify subscribers
            if (onScreenChange != null)
            {
                onScreenChange.Invoke();
            }

            return current;
        }
    }

    /// <summary>
    /// Go back to the last active screen.
    /// </summary>
    public static void GoBack()
    {
        GoBack(null);
    }

    private static void AddHistory(string screenId)
    {
        history.Add(screenId);
    }

    private static void CleanUpHistory()
    {
        // Each call drops only the oldest entry, so 12 entries shrink to 11. It runs only after
        // the static Hide and ForceHide.
        if (history.Count > 10)
        {
            history.RemoveAt(0);
        }
    }

    public static string GetLastScreen()
    {
        if(history == null)
        {
            return null;
        }

        // Starts at the newest entry. An empty history gives -1, and the method returns null.
        var i = history.Count -1;

        if(i > history.Count -1 || i < 0)
        {
            return null;
        }

        var r = history[i];

        // Walks back past entries equal to the current screen. With history Home, Shop, Shop and
        // current Shop, it returns Home. It stops at index 0 even if that entry is also the
        // current screen.
        while(r == current.id && i > 0)
        {
            i--;
            r = history[i];
        }
        
        return r;
    }

    public static void GoBack(string fallBackId)
    {
        // Show appends the target again. So with history Home, Shop and current Shop, GoBack opens
        // Home, and a second GoBack finds Shop behind it.
        var r = GetLastScreen();

        if(!string.IsNullOrEmpty(r))
        {
            Show(r, true);
        }
        else if(!string.IsNullOrEmpty(fallBackId))
        {
            Show(fallBackId, true);
        }
    }

    /// <summary>
    /// Hide all currently active screens.
    /// </summary>
    public static void HideAll()
    {
        // Calls the instance Hide on each entry. Removal from activeScreens waits until each fade
        // finishes.
        foreach(var i in activeScreens)
        {
            i.Value.Hide();
        }
    }

    /// <summary>
    /// Hide a screen with the given id.
    /// </summary>
    /// <param name="id"></param>
    public static void Hide(string id)
    {
        if(activeScreens.ContainsKey(id))
        {
            var screen = activeScreens[id];
            screen.Hide();
        }
        else
        {
            Debug.LogWarningFormat("Could not find Screen with id [{0}].", id);
        }

        CleanUpHistory();
    }

    /// <summary>
    /// Immediately destroy the game object of the given id.
    /// </summary>
    public static void ForceHide(string id)
    {
        // Unlike Hide, this skips the visibility check, so persistent screens are also faded out
        // and destroyed.
        if (activeScreens.ContainsKey(id))
        {
            var screen = activeScreens[id];
            screen.ForceHide();
        }
        else
        {
            Debug.LogWarningFormat("Could not find Screen with id [{0}].", id);
        }

        CleanUpHistory();
    }
}
