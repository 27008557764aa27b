/*
 * Drives the card-table animations: dealing cards, moving bet chips into the pot, countdown fill
 * timers, winner and returned-chip moves, the side-show effect and seat repositioning. Instance is
 * set in OnEnable, so other code reaches whichever component was enabled last. Most members are
 * coroutines that callers start with StartCoroutine. Movement uses DOTween tweens, and the
 * coroutine then waits the same duration before hiding or resetting the moved object. Both timers
 * share the static ControllerTable.IsTimerStart flag: they run while it is true and clear it
 * themselves at 99% of runtime, so clearing it elsewhere also stops them.
 */
using Debug = UnityEngine.Debug;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using System.Runtime.CompilerServices;
using System;

public class AnimationGame : MonoBehaviour {
    public static AnimationGame Instance;

    private float bootSpeed;

    private Action OnSideShowTimeOut;

    private float sideShowSpeed = 0.5f;

    private void OnEnable() {
        Instance = this;
    }

    /// <summary>
    /// Deals three rounds, one card at a time. In each round every target whose root object is
    /// active gets a flying copy of the card prefab, and the next card starts only after this one
    /// lands.
    /// </summary>
    public IEnumerator DistributeCards(GameObject[] TargetCards, GameObject CardPrefabSource,
        GameObject CardPrefabSourceParent) {
        for (var j = 0; j < 3; j++)
            for (var i = 0; i < TargetCards.Length; i++) {
                var obj = TargetCards[i].transform.root.gameObject;
                if (obj.activeInHierarchy) {
                    var CardSource = Instantiate(CardPrefabSource);

                    CardSource.transform.SetParent(CardPrefabSourceParent.transform, false);

                    var startpos = CardSource.transform.position;
                    var destpos = TargetCards[i].transform.position;

                    var time = 0.1f;
                    var t = 0f;
                    var rate = 1.0f / time;

                    // t grows by deltaTime * 10, so each flight takes about 0.1 s, which is
                    // roughly 6 frames at 60 fps. Lerp clamps t, so the last step lands exactly on
                    // destpos even when t passes 1.
                    while (t < 1.0f) {
                        t += Time.deltaTime * rate;
                        CardSource.transform.position = Vector3.Lerp(startpos, destpos, t);

                        yield return null;
                    }

                    // Round j reveals child j of the target's parent, so that parent needs at
                    // least three children.
                    StartCoroutine(DestroyInstantiatedCard(CardSource,
                        TargetCards[i].transform.parent.GetChild(j).gameObject));
                }
            }
    }

    /// <summary>
    /// Waits one frame before destroying the flying copy and showing the real card child, so the
    /// copy stays visible at its landing spot for that frame.
    /// </summary>
    private IEnumerator DestroyInstantiatedCard(GameObject obj, GameObject child) {
        yield return null;
        Destroy(obj.gameObject);
        child.gameObject.SetActive(true);
    }

    /// <summary>
    /// Uses the same dealing loop, but players and TargetCards are indexed in parallel. players
    /// needs at least TargetCards.Count entries, and each HiddenCards array needs at least three.
    /// </summary>
    public IEnumerator DistributeCardsAnim(List<ControllerPlayer> players, List<Vector3> TargetCards,
        GameObject CardPrefabSource, GameObject CardPrefabSourceParent) {
        for (var j = 0; j < 3; j++)
            for (var i = 0; i < TargetCards.Count; i++) {
                var CardSource = Instantiate(CardPrefabSource);
                CardSource.SetActive(true);
                CardSource.transform.SetParent(CardPrefabSourceParent.transform, false);

                var startpos = CardSource.transform.position;
                var destpos = TargetCards[i];

                var time = 0.1f;
                var t = 0f;
                var rate = 1.0f / time;

                while (t < 1.0f) {
                    t += Time.deltaTime * rate;
                    CardSource.transform.position = Vector3.Lerp(startpos, destpos, t);

                    yield return null;
                }

                players[i].HiddenCards[j].enabled = true;
                // Only the local user's seat gets the show-card button. Other seats just get the
                // hidden card enabled.
                if (players[i].UserId == Preference.GetUserId())
                    players[i].BtnShowCard.gameObject.SetActive(true);

                Destroy(CardSource);
            }
    }


    /// <summary>
    /// Shows the bet chip with its amount and tweens it to the first pot panel over speed seconds.
    /// It then waits that long before updating the pot.
    /// </summary>
    public IEnumerator PlayCoinAnimation(ControllerPlayer player, long amount, long potAmount, float speed,
        bool IsOtherPlayerTurn = false) {
        player.PlaceBetUI.gameObject.SetActive(true);
        player.PlaceBetUI.gameObject.transform.localScale = Vector3.one;
        player.TxtBetAmount.text = amount.ToString();
        player.PlaceBetUI.gameObject.transform.DOMove(ViewTable.Instance.goPotPanelList[0].transform.position, speed);

        yield return new WaitForSeconds(speed);

        // When IsOtherPlayerTurn is set, the pot text is left unchanged.
        if (!IsOtherPlayerTurn)
            ViewTable.Instance.goPotPanelList[0].GetComponent<PotPanelHandler>().SetPotValue(potAmount.ToString());
        player.PlaceBetUI.gameObject.SetActive(false);
        // Resets the chip to local zero so the next bet starts again from the player's seat.
        player.PlaceBetUI.gameObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The fill amount is elapsed / runtime. With runtime 10 the image turns red at 7.5 s, and at
    /// 9.9 s the flag is cleared and the stored callback fires once. The loop then exits on its
    /// next check.
    /// </summary>
    public IEnumerator SideShowTimer(Image image, float runtime, Action _OnSideShowTimeOut) {
        OnSideShowTimeOut = _OnSideShowTimeOut;
        image.color = new Color(0, 255, 0, 0.75f);
        var TimeDuration = 0f;

        while (ControllerTable.IsTimerStart) {
            TimeDuration += Time.deltaTime;
            Debug.Log(("Time.deltaTime::::" + Time.deltaTime).Colored(Colors.red));
            image.fillAmount = TimeDuration / runtime;
            var checkWith75percent = runtime * 75 / 100;
            if (TimeDuration >= checkWith75percent)
                image.color = new Color(255, 0, 0, 0.75f);
            var checkWith99percent = runtime * 99 / 100;
            if (TimeDuration >= checkWith99percent) {
                ControllerTable.IsTimerStart = false;
                OnSideShowTimeOut();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Follows the same timing as SideShowTimer, but on timeout it hides the TurnSideShowForOther
    /// panel instead of calling a callback.
    /// </summary>
    public IEnumerator SideShowTimerForOther(Image image, float runtime) {
        image.color = new Color(0, 255, 0, 0.75f);
        var TimeDuration = 0f;

        while (ControllerTable.IsTimerStart) {
            TimeDuration += Time.deltaTime;
            image.fillAmount = TimeDuration / runtime;
            var checkWith75percent = runtime * 75 / 100;
            if (TimeDuration >= checkWith75percent)
                image.color = new Color(255, 0, 0, 0.75f);
            var checkWith99percent = runtime * 99 / 100;
            if (TimeDuration >= checkWith99percent) {
                ControllerTable.IsTimerStart = false;
                ViewTable.Instance.TurnSideShowForOther.SetActive(false);
            }

            yield return null;
        }
    }

    /// <summary>
    /// The score is applied as soon as the pot starts moving, not when it arrives. After the wait
    /// the pot is hidden, and its text and position are reset for reuse.
    /// </summary>
    public IEnumerator PlayWinnerAnimation(ControllerPlayer player, GameObject winPot, long score, float speed) {
        winPot.transform.DOMove(player.PlaceBetUI.transform.position, speed);
        player.SetScore = score;
        yield return new WaitForSeconds(speed);
        winPot.SetActive(false);

        winPot.GetComponentInChildren<Text>().text = "0";
        winPot.transform.localPosition = Vector3.zero;
    }


    /*
     *               SidePot
     */
    public IEnumerator EnableSidePot(GameObject SidePot, Transform Destination, string PotValue) {
        SidePot.SetActive(true);
        SidePot.GetComponent<PotPanelHandler>().SetPotValue(PotValue);
        SidePot.transform.DOMove(Destination.position, 0.4f);
        Debug.Log(string.Format(
            "Pot Name::::{0} ::::Pot Value:::::{1}".Colored(Colors.red), SidePot.name, PotValue));
        yield return null;
    }

    /// <summary>
    /// The Text needs an Animator with an "IsStart" trigger. The Animator is enabled first so the
    /// trigger can be consumed.
    /// </summary>
    public IEnumerator WinText(Text TxtWinAmount) {
        TxtWinAmount.GetComponent<Animator>().enabled = true;
        Debug.Log(GetType().Name + " GetComponent<Animator>().SetTrigger(IsStart)".Colored(Colors.red));
        TxtWinAmount.GetComponent<Animator>().SetTrigger("IsStart");

        yield return null;
    }

    /// <summary>
    /// Unlike PlayWinnerAnimation, the score is updated only after the returned chips reach the
    /// player.
    /// </summary>
    public IEnumerator ReturnChipsAnimation(ControllerPlayer player, long ReturnChips,
        long PlayerScore, float speed) {
        ViewTable.Instance.goReturnChip.SetActive(true);
        ViewTable.Instance.goReturnChip.transform.DOMove(player.PlaceBetUI.transform.position, speed);
        yield return new WaitForSeconds(speed);
        player.SetScore = PlayerScore;
        ViewTable.Instance.goReturnChip.SetActive(false);
        ViewTable.Instance.goReturnChip.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The effect is spawned as a child of fromPlayer and tweened in world space to toPlayer while
    /// scaling to 1. It is destroyed after sideShowSpeed (0.5 s).
    /// </summary>
    public IEnumerator CallSideShowAnim(ControllerPlayer fromPlayer,
        ControllerPlayer toPlayer) {
        var go = Instantiate(ViewTable.Instance.SideShowPrefab, fromPlayer.transform);
        go.transform.DOMove(toPlayer.transform.position, sideShowSpeed);
        go.transform.DOScale(1, sideShowSpeed);
        yield return new WaitForSeconds(sideShowSpeed);

        Destroy(go);
    }


    /// <summary>
    /// The scale is reset to 1 first so the shrink to half size always starts from full size.
    /// </summary>
    public void MergeSeat(GameObject playerObject, float speed) {
        playerObject.transform.localScale = Vector3.one;

        playerObject.transform.DOMove(ViewTable.Instance.CenterPosition.position, speed);
        playerObject.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), speed);
    }

    public void DistributeSeat(GameObject playerObject, Vector3 destination, float speed) {
        playerObject.transform.DOMove(destination, speed);
        playerObject.transform.DOScale(new Vector3(1f, 1f, 1f), speed);
    }

    /// <summary>
    /// List order decides the slot: player i takes fixed slot i. PositionOnFixVector and
    /// StaticLocalPosition need at least players.Count entries.
    /// </summary>
    public IEnumerator ChangePosition(List<ControllerPlayer> players, float AnimateSpeed = 0.4f) {
        var i = 0;

        foreach (var player in players) {
            player.transform.DOMove(ControllerTable.Instance.PositionOnFixVector[i].vectorPlayerPosition, AnimateSpeed);

            player.LocalPosition = ViewTable.Instance.StaticLocalPosition[i];

            // Slot 0 is drawn at 1.25 scale and every other slot at normal size.
            if (i == 0)
                player.transform.DOScale(new Vector3(1.25f, 1.25f, 1.25f), AnimateSpeed);
            else
                player.transform.DOScale(new Vector3(1, 1, 1), AnimateSpeed);

            // The chaal pot and dealer icon snap to the slot's offsets at once. Only the seat
            // itself is tweened.
            player.goPlayerChaalPot.GetComponent<RectTransform>().anchoredPosition =
                ControllerTable.Instance.PositionOnFixVector[i].vectoreChaalPotPosition;
            player.goImageDealer.GetComponent<RectTransform>().anchoredPosition =
                ControllerTable.Instance.PositionOnFixVector[i].vectoreDealerIconPosition;

            ++i;
        }


        yield return null;
    }

    /// <summary>
    /// Re-applies only the chaal pot offsets for each slot index, without moving the seats.
    /// </summary>
    public IEnumerator ChangePositionChaalPot(List<ControllerPlayer> players) {
        var i = 0;

        foreach (var player in players) {
            player.goPlayerChaalPot.GetComponent<RectTransform>().anchoredPosition =
                ControllerTable.Instance.PositionOnFixVector[i].vectoreChaalPotPosition;

            ++i;
        }

        yield return null;
    }

    /// <summary>
    /// Re-applies only the dealer icon offsets for each slot index.
    /// </summary>
    public IEnumerator ChangePositionDealerIcon(List<ControllerPlayer> players) {
        var i = 0;

        foreach (var player in players) {
            player.goImageDealer.GetComponent<RectTransform>().anchoredPosition =
                ControllerTable.Instance.PositionOnFixVector[i].vectoreDealerIconPosition;

            ++i;
        }

        yield return null;
    }
}
