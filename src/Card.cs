/*
 * Animates one playing card sliding from a deck spot to its resting spot, then reveals its value
 * and refreshes the scores. Show sets the value and starts the move. Update steps the card toward
 * normalPosition each frame. On arrival it calls ShowCard, which reports to
 * GameplayScript.instance.UpdateScore.
 */
using UnityEngine;
using UnityEngine.UI;

public class Card : MonoBehaviour
{
    public Transform deckStartObject;
    [HideInInspector]
    public bool isMoving;
    public Vector3 normalPosition;
    public int cardValue;
    public GameObject valueObject;
    public Text valueText;
    public bool isPlayer;
    public bool isFirstCard;

    void Awake()
    {
        // Captured in Awake, before Show can move the card, so it stays the card's resting spot
        // for every later slide.
        normalPosition = transform.position;
    }

    public void ShowDefault()
    {
        valueObject.SetActive(false);
    }

    public void Show(int _cardValue)
    {
        Manager.instance.PlayCardSound();
        // The first card skips the slide. It starts on its resting spot, so Update snaps it there
        // on the next frame.
        transform.position = isFirstCard ? normalPosition : deckStartObject.position;
        isMoving = true;
        cardValue = _cardValue;
    }

    void ShowCard()
    {
        // Enemy cards after the first keep their value hidden until ShowEnemyCard runs at round
        // end.
        if (isPlayer || isFirstCard)
        {
            valueText.text = cardValue.ToString();
            valueObject.SetActive(true);
        }
        GameplayScript.instance.UpdateScore(isPlayer, false, false);
    }

    public void ShowEnemyCard()
    {
        valueText.text = cardValue.ToString();
        valueObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if (isMoving)
        {
            transform.position = Vector3.MoveTowards(transform.position, normalPosition, 1f);
            // MoveTowards steps at most 1 unit per frame, so the 1.03 threshold catches the last
            // step. For example, at 0.6 away the card snaps.
            if(Vector3.Distance(transform.position,normalPosition) < 1.03f)
            {
                transform.position = normalPosition;
                isMoving = false;
                ShowCard();
            }
        }
    }

    public void Hide()
    {
        ShowDefault();
        gameObject.SetActive(false);
    }
}
