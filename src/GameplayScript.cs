/*
 * Runs a card game against a computer opponent aiming for 21. Each round both sides get one card,
 * then the player's buttons and the enemy coroutine alternate taking or passing through
 * ChangeTurn. When both have passed, EndGame draws a shared last card that counts for both sides,
 * reveals the enemy cards, picks a winner by closeness to 21 and starts the next round. Cards
 * report their arrival through UpdateScore, which shows only the enemy's first card until the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameplayScript : MonoBehaviour {

	public static GameplayScript instance;
	//gameplay variables
	public int scorePlayer;
	public int scoreEnemy;
	public Text scorePlayerPlate;
	public Text scoreEnemyPlate;

	public int round;
	public Text roundPlate;

	public int playerWins;
	public int enemyWins;
	public Text playerWinsPlate;
	public Text enemyWinsPlate;

	public bool isPlayerTurn;
	public Text TurnPlate;

	public List<Card> player_cards = new List<Card>();
	public List<Card> enemy_cards = new List<Card>();

	public int playerLastCardIndex; //shows the last filled card to set our turn more easily
	public int enemyLastCardIndex; //same

	public Button takeButton;
	public Button passButton;

	public bool isPlayerPassed;
	public bool isEnemyPassed;

	public Image LastCardImage;
	public Text LastCardText;

	public Sprite defaultCardSprite;
	public Sprite cardSprite;

	// Use this for initialization
	void Awake () { //awake besides start to get called earlier because default card stuff
		instance = this;
	}
	public void Start () {
		ResetGame ();
        StartNewRound();
	}

	void ResetCards()
	{
		// Each list needs at least five cards. Slot 0 stays visible with its value hidden, and the
		// other four are deactivated. Zeroing cardValue keeps stale cards out of the score sums.
		for(int c=0; c< 5; c++)
		{
			if (c == 0)
			{
				player_cards[c].ShowDefault();
				enemy_cards[c].ShowDefault();
			}
			else
			{
				player_cards[c].Hide();
				enemy_cards[c].Hide();
			}
			player_cards[c].cardValue = 0;
			enemy_cards[c].cardValue = 0;
		}
	}

	void ResetGame()
	{
		ResetCards ();
		playerLastCardIndex = 0;
		enemyLastCardIndex = 0;
		scorePlayer = scoreEnemy = 0; //reset scores
		isPlayerPassed = isEnemyPassed = false;
		UpdateScorePlates ();
		ResetLastCard ();
	}

	public void OnTakeClick()
	{
		Manager.instance.PlayClickSound ();
		// Taking clears the player's pass flag. The enemy's flag is only cleared by ResetGame, so
		// the round ends once the player passes or fills all five slots after the enemy has
		// passed.
		isPlayerPassed = false;
		GetRandomCard ();
		ChangeTurn ();
	}

	public void OnPassClick()
	{
		Manager.instance.PlayClickSound ();
		isPlayerPassed = true;
		ChangeTurn ();
	}

	void StartNewRound()
	{
		ResetGame ();
		IncreaseRound ();
		//give first cards
		player_cards[0].Show(Random.Range(1,10));
		// Integer Random.Range excludes its upper bound, so every drawn value here, in
		// GetRandomCard and in SetLastCard is 1 to 9.
		enemy_cards [0].Show (Random.Range (1, 10));
		isPlayerTurn = true;
		TurnPlate.text = "Player's Turn"; //show in plate
		takeButton.interactable = true;
		takeButton.gameObject.SetActive (true);
		passButton.gameObject.SetActive (true);
	}

	IEnumerator PlayEnemyTurn()
	{
		yield return new WaitForSeconds (1f);
		int passChance = 0;
		if(Manager.instance.difficultyLevel == Manager.DifficultyLevel.easy)
		{
			// On easy the enemy ignores its score. A roll of 0 to 3 out of 0 to 9 takes a card,
			// giving 4 in 10 odds, and any other roll passes.
			passChance = Random.Range (0, 10);
			if(passChance < 4)
			{
				GetRandomCard ();
			}
			else
			{
				isEnemyPassed = true;
			}
		}
		else if(Manager.instance.difficultyLevel == Manager.DifficultyLevel.medium)
		{
			// The medium and hard branches behave alike. The enemy takes while its full hidden
			// total is 15 or less, so 15 takes and 16 passes.
			passChance = 15;
			if(getRealEnemyScore() <= passChance)
			{
				GetRandomCard ();
			}
			else
			{
				isEnemyPassed = true;
			}
		}
		else //hard difficulty
		{
			passChance = 15; 
			if (getRealEnemyScore() <= passChance)
			{
				GetRandomCard ();
			}
			else
			{
				isEnemyPassed = true;
			}
		}
		// If the enemy passed but the player has not, this hands the turn back to the player.
		ChangeTurn ();
	}

	void GetRandomCard()
	{
		int val = Random.Range (1, 10); //so no 0 cards used here
		if (isPlayerTurn)
		{
			// Index 4 is the fifth and last slot. Drawing into it marks that side passed, and a
			// draw attempted beyond it only sets the pass, so a side never holds more than five
			// cards.
			if (playerLastCardIndex >= 4)
				isPlayerPassed = true;
			else
			{
				playerLastCardIndex++;
				player_cards [playerLastCardIndex].gameObject.SetActive (true);
				player_cards [playerLastCardIndex].Show (val); //card animation
			}
			if (playerLastCardIndex == 4)
			{
				isPlayerPassed = true;
				takeButton.interactable = false;
			}
		}
		else
		{
			if (enemyLastCardIndex >= 4)
				isEnemyPassed = true;
			else
			{
				enemyLastCardIndex++;
				enemy_cards [enemyLastCardIndex].gameObject.SetActive (true);
				enemy_cards [enemyLastCardIndex].Show (val); //card animation
			}
			if (enemyLastCardIndex == 4)
			{
				isEnemyPassed = true;
			}
		}
	}

	void ChangeTurn()
	{
		// Only both flags together end the round. Otherwise the turn flips, and the enemy's turn
		// runs as a coroutine so its delay does not stall the frame.
		if (isEnemyPassed && isPlayerPassed)
			StartCoroutine (EndGame ());
		else {
			isPlayerTurn = !isPlayerTurn;
			if (isPlayerTurn) {
				TurnPlate.text = "Player Turn";
				takeButton.gameObject.SetActive (true);
				passButton.gameObject.SetActive (true);
				//show players turn and the take button n pass
			} else {
				TurnPlate.text = "Enemy Turn";
				takeButton.gameObject.SetActive (false);
				passButton.gameObject.SetActive (false);
				StartCoroutine (PlayEnemyTurn ());
			}
		}
	}

	void SetLastCard()
	{
		int val = Random.Range (1, 10);
		LastCardText.text = val.ToString ();
		LastCardImage.sprite = cardSprite;
		scorePlayer += val;
		scoreEnemy += val;
		// UpdateScore recomputes both totals from the cards, counting every enemy card. It then
		// adds the value parsed back from LastCardText, so the text must be set first.
		UpdateScore (false, true, true);
	}

	void ResetLastCard()
	{
		LastCardImage.sprite = defaultCardSprite;
		LastCardText.text = string.Empty;
	}

	IEnumerator EndGame()
	{
		SetLastCard ();
		takeButton.gameObject.SetActive (false);
		passButton.gameObject.SetActive (false); //hide both controls
		yield return new WaitForSeconds (1.2f);
		// Called again after the wait because a card finishing its slide calls UpdateScore without
		// the end flags. That call would drop the hidden enemy cards and the last card from the
		// totals.
		UpdateScore (true, true,true);
		foreach (Card card in enemy_cards) //show all enemy cards
			card.ShowEnemyCard ();
		TurnPlate.text = "Calculating Winner";
		yield return new WaitForSeconds (2f);
		// A side over 21 loses to one at or under 21, and both over 21 is a draw. Otherwise the
		// side closer to 21 wins, and an equal distance, such as 19 against 19, goes to the enemy.
		if (scorePlayer > 21 && scoreEnemy <= 21) //player no win
			MakeEnemyWin ();
		else if (scoreEnemy > 21 && scorePlayer <= 21)
			MakePlayerWin ();
		else if (scoreEnemy > 21 && scorePlayer > 21)
			MakeBothLose ();
		else if (Mathf.Abs (21 - scorePlayer) < 	Mathf.Abs (21 - scoreEnemy))
			MakePlayerWin ();
		else
			MakeEnemyWin ();
		yield return new WaitForSeconds (2f);
		// StartNewRound advances round before ShowAd reads it.
		ResetGame ();
		StartNewRound ();
		ShowAd ();
	}

	void MakeBothLose()
	{
		Manager.instance.PlayLoseSound ();
		TurnPlate.text = "No one Wins";
		UpdateWinsPlate ();
	}

	void MakePlayerWin()
	{
		Manager.instance.PlayWinSound ();
		TurnPlate.text = "You Won!!";
		playerWins++;
		UpdateWinsPlate();
	}

	void MakeEnemyWin()
	{
		Manager.instance.PlayLoseSound ();
		TurnPlate.text = "Enemy Won!";
		enemyWins++;
		UpdateWinsPlate();
	}

	void UpdateWinsPlate()
	{
		playerWinsPlate.text = "Player: " + playerWins.ToString ();
		enemyWinsPlate.text = "Enemy: " + enemyWins.ToString ();
	}

	void IncreaseRound()
	{
		round++;
		roundPlate.text = "Round " + round.ToString ();
	}

	void UpdateScorePlates()
	{
		scorePlayerPlate.text = scorePlayer.ToString ();
		scoreEnemyPlate.text = scoreEnemy.ToString ();
	}

	public void UpdateScore(bool isPlayer, bool isEnd, bool isAddLastCard)
	{ // add both values to scores
		// Outside the end, only the enemy's first card counts toward its shown score.
		if(isEnd)
		{
			scoreEnemy = 0;
			foreach (Card card in enemy_cards)
				scoreEnemy += card.cardValue;
		}
		else
		{
			scoreEnemy = enemy_cards[0].cardValue; //show his first values cuz he always has at least one 
		}
		scorePlayer = 0;
		foreach (Card card in player_cards)
			scorePlayer += card.cardValue;
		if(isAddLastCard)
		{
			// int.Parse needs LastCardText to hold a number. ResetLastCard empties it, so
			// isAddLastCard may only be true after SetLastCard.
			scoreEnemy +=int.Parse ( LastCardText.text );
			scorePlayer += int.Parse (LastCardText.text);
		}
		UpdateScorePlates ();
	}

	/// <summary>
	/// Sums every enemy card, hidden ones included. The enemy logic uses this instead of the
	/// displayed scoreEnemy.
	/// </summary>
	public int getRealEnemyScore()
	{
		int sum = 0;
		foreach (Card card in enemy_cards) 
			sum += card.cardValue;
		return sum;
	}

	public void OnMenuClick()
	{
		Manager.instance.PlayClickSound ();
		SceneManager.LoadScene ("Difficulty");
	}

	/// <summary>
	/// Runs right after StartNewRound has advanced round, so an ad follows the end of rounds 2, 4
	/// and so on, when round becomes 3, 5 and so on.
	/// </summary>
	public void ShowAd()
	{
		// 0 for show ads
		if (PlayerPrefs.GetInt ("ads") == 0 && round % 2 != 0) { // only every other round
			if (Advertisement.IsReady ())
				Advertisement.Show ();
		}
	}

}
