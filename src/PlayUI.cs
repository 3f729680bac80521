/*
 * The in-game HUD. Reset fills in coins and best score, sets the score to zero, and hides the
 * goal, success and quick item. StartCount runs a 3-2-1 countdown that first shows the challenge
 * goal in challenge mode and ends by popping in the quick item. SetCoin, SetScore and SetLevel
 * update a label and shrink it from 1.5 back to 1 over 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class PlayUI : UIComponent {

    public GameTextSet goalText;
    public GameTextSet successText;

    public TextMeshProUGUI score;
    public TextMeshProUGUI bestScore;
    public TextMeshProUGUI coins;
    public TextMeshProUGUI level;

    public TextMeshProUGUI count;
    public TextMeshProUGUI goal;
    public TextMeshProUGUI success;

    public Image quickItem;
    public RectTransform underHolder;
    public DragGuide dragGuide;
    public TouchListener touchListener;

    private void Awake()
    {
        // The count label stays at scale zero between numbers.
        count.transform.localScale = Vector3.zero;
    }

    public override void Reset()
    {
        coins.text = GameController.Instance.Coin.ToString();
        bestScore.text = GameController.Instance.Data.bestScore.ToString();
        goal.gameObject.SetActive(false);
        success.gameObject.SetActive(false);
        quickItem.gameObject.SetActive(false);
        score.text = "0";
    }

    public void StartCount()
    {
        // Unity can't start a coroutine on an inactive object, so the object is activated first.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        StartCoroutine(StartCountCoroutine());
    }

    private IEnumerator StartCountCoroutine()
    {
        if(GameController.Instance.currentMode == GameMode.Challenge)
        {
            // For a goalLevel of 5 this builds the upper-cased goal text followed by " :
            // <sprite=1> x5".
            goal.text = goalText.Text.ToUpper() + " : <sprite=1> x" + GameController.Instance.challengeDataItem.goalLevel;
            goal.gameObject.SetActive(true);
        } 
        

        GameController.Instance.soundManager.PlaySound("Count");
        count.text = "3";
        // Each digit grows over 0.1 s and starts shrinking at 0.9 s, so it disappears just as the
        // one-second wait ends.
        count.transform.DOScale(1, 0.1f).SetEase(Ease.OutSine);
        count.transform.DOScale(0, 0.1f).SetDelay(0.9f).SetEase(Ease.InSine);
        yield return new WaitForSeconds(1);

        GameController.Instance.soundManager.PlaySound("Count");
        count.text = "2";
        count.transform.DOScale(1, 0.1f).SetEase(Ease.OutSine);
        count.transform.DOScale(0, 0.1f).SetDelay(0.9f).SetEase(Ease.InSine);
        yield return new WaitForSeconds(1);

        GameController.Instance.soundManager.PlaySound("Count");
        count.text = "1";
        count.transform.DOScale(1, 0.1f).SetEase(Ease.OutSine);
        count.transform.DOScale(0, 0.1f).SetDelay(0.9f).SetEase(Ease.InSine);
        yield return new WaitForSeconds(1);

        // After three seconds the goal is hidden and the quick item grows in with an overshoot.
        goal.gameObject.SetActive(false);
        quickItem.gameObject.SetActive(true);
        quickItem.transform.localScale = Vector3.zero;
        quickItem.transform.DOScale(1, 0.5f).SetEase(Ease.OutBack);
    }

    public void ShowSuccess()
    {
        // Uses the same format as the goal line, but with the success text.
        success.text = successText.Text.ToUpper() + " : <sprite=1> x" + GameController.Instance.challengeDataItem.goalLevel;
        success.gameObject.SetActive(true);
        
    }

    public void SetCoin(int value)
    {
        coins.text = value.ToString();

        // The label jumps to 1.5 and eases back to 1, which makes the change pop.
        coins.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        coins.transform.DOScale(1, 0.5f).SetEase(Ease.OutSine);
    }

    public void SetScore(int value)
    {
        score.text = value.ToString();

        score.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        score.transform.DOScale(1, 0.5f).SetEase(Ease.OutSine);
    }

    public void SetLevel(int value)
    {
        // Rich text: a bold size-50 "X" followed by the number, so a value of 3 reads "X3".
        level.text = "<size='50'><b>X</b></size>" + value;

        level.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        level.transform.DOScale(1, 0.5f).SetEase(Ease.OutSine);
    }
}
