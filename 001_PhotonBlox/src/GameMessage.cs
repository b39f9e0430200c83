/*
 * Shows one animated message at a time through a single scene instance that the static Show
 * reaches. Messages sent before any instance exists are queued, and the instance's Start plays
 * them one every delayBeforeHide plus two seconds. Each show restarts a DOTween sequence that
 * fades and scales the panel in, waits, fades it out and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameMessage : MonoBehaviour
{
    public CanvasGroup group = null;
    public Text text = null;
    public float delayBeforeHide = 2;

    /// <summary>
    /// Static, so queued texts outlive the lack of an instance until one is created.
    /// </summary>
    private static List<string> messageQueue = new List<string>();

    static GameMessage mInst = null;

    Sequence seq = null;
    void Awake()
    {
        mInst = this;
        if (group.gameObject.activeInHierarchy)
        {
            group.gameObject.SetActive(false);
        }
        Reset();
    }

    IEnumerator Start()
    {
        if (messageQueue.Count > 0)
        {
            // The count is taken once, so messages queued after Start begins are not played by
            // this loop.
            int i = 0, imax = messageQueue.Count;
            while (i < imax)
            {
                Show(messageQueue[i]);
                yield return new WaitForSeconds(delayBeforeHide + 2f);
                i++;
            }
            // Played messages leave the queue, so a later instance does not replay them.
            messageQueue.RemoveRange(0, imax);
        }
    }

    void Reset()
    {
        group.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        group.alpha = 0f;
    }

    void Show()
    {
        if (!group.gameObject.activeInHierarchy)
        {
            group.gameObject.SetActive(true);
        }
        Reset();
        // Killing the previous sequence lets a new message restart the animation instead of
        // running alongside the old tweens.
        if (seq != null) seq.Kill();
        seq = DOTween.Sequence();
        seq.Append(group.DOFade(1f, 0.8f).SetEase(Ease.OutExpo));
        seq.Join(group.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutElastic));
        // After the 0.8 s fade-in, the fade-out waits delayBeforeHide seconds and then lasts 3 s;
        // with the default of 2, the panel is fully hidden after 5.8 s.
        seq.Append(group.DOFade(0f, 3f).SetEase(Ease.OutExpo).SetDelay(delayBeforeHide));
        seq.AppendCallback(() =>
        {
            group.gameObject.SetActive(false);
        });
    }

    public static void Show(string text)
    {
        if (mInst == null) 
        {
            Debug.LogWarning("There is no instance GameMessages set.");
            messageQueue.Add(text);
            return;
        }
        mInst.Show();
        mInst.text.text = text;
    }

    public void OnNotEnoughMana()
    {
        Show();
        text.text = "You don't have enough mana.";
        Debug.Log("OnNotEnoughMana");
    }
}
