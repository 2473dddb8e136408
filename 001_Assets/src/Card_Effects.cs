/*
 * Builds and manages rows of card objects for both sides. SetDigitCount spawns one card per digit
 * on each side, plus matching view and show anchor transforms, and spaces them so that each row is
 * centred on its parent position. Frame rows are separate card sets created afterwards, and the
 * frame rows for my side sit on viewCardPositions, so SetDigitCount has to run first. Numbers and
 * frame colours are written into the card lists by index. The Effect methods toggle visibility for
 * whole rows. Awake loads every texture from Resources.
 */
using UnityEngine;
using System.Collections.Generic;

public class Card_Effects : MonoBehaviour {
	public Card_Object cardPrefab;
	public Card_Position myCardPosition;
	public Card_Position enemyCardPosition;
	public Card_Position frameMyCardPosition;
	public Card_Position frameEnemyCardPosition;
	public Transform viewCardPosition;
	public Transform showCardPosition;
	public GameObject cardPositionPrefab;
	public float cardSize;
	public float showPositionSize;

	/// <summary>
	/// Index i holds the texture loaded for digit i, from 0 to 9.
	/// </summary>
	public List<Texture2D> numberTextures { get; set; }
	public Texture2D highTexture { get; set; }
	public Texture2D lowTexture { get; set; }
	public Texture2D blankTexture { get; set; }
	public Texture2D redFrameTexture { get; set; }
	public Texture2D orangeFrameTexture { get; set; }
	public Texture2D cyanFrameTexture { get; set; }
	/// <summary>
	/// This is the number of cards per row, and it stays 0 until SetDigitCount runs. The setters
	/// below reject any call while it is 0.
	/// </summary>
	public int digitCount { get; set; }
	public List<Card_Object> myCards { get; set; }
	public List<Card_Object> enemyCards { get; set; }
	public List<Card_Object> frameMyCards { get; set; }
	public List<Card_Object> frameEnemyCards { get; set; }
	public List<Transform> viewCardPositions { get; set; }
	public List<Transform> showCardPositions { get; set; }

	void Awake() {
		numberTextures = new List<Texture2D>();
		for (int i = 0; i < 10; i++) {
			string CardPath = "item/production/card/large/l_card";
			numberTextures.Add((Texture2D)Resources.Load(CardPath+i));
		}
		highTexture = (Texture2D)Resources.Load ("item/production/high&low/img_high");
		lowTexture = (Texture2D)Resources.Load ("item/production/high&low/img_low");
		blankTexture = (Texture2D)Resources.Load ("item/production/target/img_blank");
		redFrameTexture = (Texture2D)Resources.Load ("tutorial/UserJoinTutorial/itemArrow");
		orangeFrameTexture = (Texture2D)Resources.Load ("item/production/frame/orange");
		cyanFrameTexture = (Texture2D)Resources.Load ("item/production/frame/cyan");

		myCards = new List<Card_Object>();
		enemyCards = new List<Card_Object>();
		frameMyCards = new List<Card_Object>();
		frameEnemyCards = new List<Card_Object>();
	}

	public void SetDigitCount(int newDigitCount) {

		// Old cards are destroyed only when an earlier layout exists, because on the first call
		// the lists are still empty from Awake.
		if(digitCount>0) {
			foreach(Card_Object card in myCards) {
				Destroy(card.gameObject);
			}
			foreach(Card_Object card in enemyCards) {
				Destroy(card.gameObject);
			}
		}
		myCards = new List<Card_Object>();
		enemyCards = new List<Card_Object>();
		viewCardPositions = new List<Transform>();
		showCardPositions = new List<Transform>();

		digitCount = newDigitCount;
		// Each pointer starts at half the row width so the row centres on its parent. With
		// digitCount 3 and cardSize 2, myCardPointer.z starts at -2, so the cards land at offsets
		// +2, 0 and -2 as the pointer grows by cardSize.
		Vector3 myCardPointer = new Vector3 (0, 0, -((digitCount-1) * (cardSize/2)));
		// The enemy pointer starts at the opposite sign and shrinks, so the enemy row is mirrored
		// and its index 0 sits at the other end.
		Vector3 enemyCardPointer = new Vector3 (0, 0, ((digitCount-1) * (cardSize/2)));
		// The view and show anchors share one pointer that is spaced by showPositionSize, so view
		// index i and show index i stay at the same offset.
		Vector3 viewCardPointer = new Vector3 (0, 0, -((digitCount-1)*(showPositionSize/2)));
		for (int i = 0; i < digitCount; i++) {
			Card_Object myCard = (Card_Object)Instantiate (cardPrefab, myCardPosition.transform.position - myCardPointer, myCardPosition.transform.rotation);
			myCard.transform.parent = myCardPosition.transform;
			myCards.Add (myCard);
			Card_Object enemyCard = (Card_Object)Instantiate (cardPrefab, enemyCardPosition.transform.position - enemyCardPointer, enemyCardPosition.transform.rotation);
			enemyCard.transform.parent = enemyCardPosition.transform;
			enemyCards.Add (enemyCard);

			GameObject viewCardPos = (GameObject)Instantiate(cardPositionPrefab,viewCardPosition.position - viewCardPointer,viewCardPosition.rotation);
			viewCardPos.transform.parent = viewCardPosition;
			viewCardPositions.Add(viewCardPos.transform);

			GameObject showCardPos = (GameObject)Instantiate(cardPositionPrefab,showCardPosition.position - viewCardPointer,showCardPosition.rotation);
			showCardPos.transform.parent = showCardPosition;
			showCardPositions.Add(showCardPos.transform);

			myCardPointer.z += cardSize;
			enemyCardPointer.z -= cardSize;
			viewCardPointer.z += showPositionSize;
		}
	}

	public void CreateEnemyCardFrameGameObjects(int newDigitCount) {
		if(digitCount>0) {
			foreach(Card_Object card in frameEnemyCards) {
				Destroy(card.gameObject);
			}
		}
		frameEnemyCards = new List<Card_Object>();
		// This pointer starts at a quarter of the row width instead of a half, so the enemy frame
		// row is offset from enemyCards.
		Vector3 enemyCardPointer = new Vector3 (0, 0, ((digitCount-1) * (cardSize/4)));
		for (int i = 0; i < digitCount; i++) {
			Card_Object enemyCard = (Card_Object)Instantiate (cardPrefab, enemyCardPosition.transform.position - enemyCardPointer, enemyCardPosition.transform.rotation);
			// Frame cards start with their faces hidden, and EatBiteEffectStart reveals them
			// later.
			enemyCard.SetFaceVisible (false);
			enemyCard.transform.parent = enemyCardPosition.transform;
			frameEnemyCards.Add (enemyCard);
			enemyCardPointer.z -= cardSize;
		}
	}

	public void CreateMyCardFrameGameObjects(int newDigitCount) {
		if(digitCount>0) {
			foreach(Card_Object card in frameMyCards) {
				Destroy(card.gameObject);
			}
		}
		frameMyCards = new List<Card_Object>();
		Vector3 myCardPointer = new Vector3 (0, 0, -((digitCount-1) * (cardSize/4)));
		for (int i = 0; i < digitCount; i++) {
			// Each frame card is placed on the matching view anchor, so viewCardPositions needs at
			// least digitCount entries.
			Card_Object myCard = (Card_Object)Instantiate (cardPrefab, viewCardPositions[i].position, viewCardPositions[i].rotation);
			myCard.SetFaceVisible (false);
			myCard.transform.parent = myCardPosition.transform;
			frameMyCards.Add (myCard);
			myCardPointer.z += cardSize;
		}
	}

	/// <summary>
	/// Writes digits into the first newNumber.Length cards and leaves any later cards unchanged.
	/// The call is logged and ignored if the array is longer than digitCount or if digitCount is 0.
	/// Each entry must parse as an int.
	/// </summary>
	public void SetNumbers(List<Card_Object> cardList,string[] newNumber) {
		if(digitCount==0) {
			print("DigitError");
			return;
		}
		if(newNumber.Length>digitCount) {
			print("DigitError");
			return;
		}
		for(int i=0; i < newNumber.Length;i++) {
			int num = int.Parse (newNumber[i]);
			cardList[i].SetNumber(num);
		}
	}

	/// <summary>
	/// Works the same way as the array SetNumbers, but applies frame colour codes instead of
	/// digits.
	/// </summary>
	public void SetFrames(List<Card_Object> cardList,int[] frameColor) {
		if(digitCount==0) {
			print("DigitError");
			return;
		}
		if(frameColor.Length>digitCount) {
			print("DigitError");
			return;
		}
		for(int i=0; i < frameColor.Length;i++) {
			cardList[i].SetFrameTexture(frameColor[i]);
		}
	}

	/// <summary>
	/// Splits the string into one character per card, so "407" with digitCount 3 becomes "4", "0"
	/// and "7". The string needs at least digitCount characters, or Substring throws.
	/// </summary>
	public void SetNumbers(List<Card_Object> cardList,string newNumbers) {
		string[] newNumberArray = new string[digitCount];
		for (int i = 0; i < digitCount; i++) {
			newNumberArray[i] = newNumbers.Substring(i,1);
		}
		SetNumbers (cardList, newNumberArray);
	}

	/// <summary>
	/// Joins each card's number in list order, so 4, 0 and 7 give "407", and an empty list gives an
	/// empty string.
	/// </summary>
	public string GetNumbers(List<Card_Object> cardList) {
		string returnValue = string.Empty;
		for (int i=0; i<cardList.Count; i++) {
			returnValue += cardList [i].number.ToString ();
		}
		return returnValue;
	}

	/// <summary>
	/// Gives every card in the row frame colour 1.
	/// </summary>
	public void SetFrames(List<Card_Object> cardList) {
		int[] frameArray = new int[digitCount];
		for (int i = 0; i < digitCount; i++) {
			frameArray [i] = 1;
		}
		SetFrames(cardList, frameArray);
	}

	public string[] GetNumbersArray(List<Card_Object> cardList) {
		string[] returnValue = new string[cardList.Count];
		for (int i=0; i<cardList.Count; i++) {
			returnValue[i] = cardList [i].number.ToString ();
		}
		return returnValue;
	}

	public void Visibles(List<Card_Object> cards,bool visible) {
		foreach (Card_Object card in cards) {
			card.SetVisible (visible);
		}
	}

	public void FaceVisibles(List<Card_Object> cards,bool visible) {
		foreach (Card_Object card in cards) {
			card.SetFaceVisible (visible);
		}
	}

	public void BackVisibles(List<Card_Object> cards,bool visible) {
		foreach (Card_Object card in cards) {
			card.SetBackVisible(visible);
		}
	}

	/// <summary>
	/// Goes through the Effects.CardEffects instance and shows both main rows.
	/// </summary>
	public void EffectStart() {
		Effects.CardEffects.Visibles (Effects.CardEffects.myCards, true);
		Effects.CardEffects.Visibles (Effects.CardEffects.enemyCards, true);
	}

	/// <summary>
	/// Shows every enemy frame face, then hides the card at cardIndex completely. cardIndex must
	/// lie within frameEnemyCards.
	/// </summary>
	public void EatBiteEffectStart(int cardIndex) {
		FaceVisibles (frameEnemyCards, true);
		frameEnemyCards [cardIndex].SetVisible (false);
	}

	/// <summary>
	/// Hides all my frame faces first, then shows only the chosen card. An empty row or a negative
	/// index leaves them all hidden.
	/// </summary>
	public void HighLowEffectStart(int cardIndex) {
		FaceVisibles (frameMyCards, false);
		if (frameMyCards.Count == 0 || cardIndex < 0)
			return;
		frameMyCards [cardIndex].SetVisible (true);
	}

	/// <summary>
	/// Hides the backs of my cards and the faces of the enemy cards.
	/// </summary>
	public void EffectEnd() {
		Effects.CardEffects.BackVisibles (Effects.CardEffects.myCards, false);
		Effects.CardEffects.FaceVisibles (Effects.CardEffects.enemyCards, false);
	}

	/// <summary>
	/// Destroys my frame cards and always empties the list, so the next Create call starts from
	/// nothing.
	/// </summary>
	public void MyFrameEffectEnd() {
		if(digitCount>0) {
			foreach(Card_Object card in frameMyCards) {
				Destroy(card.gameObject);
			}
		}
		frameMyCards.Clear();
	}
	
	public void EnemyFrameEffectEnd() {
		if(digitCount>0) {
			foreach(Card_Object card in frameEnemyCards) {
				Destroy(card.gameObject);
			}
		}
		frameEnemyCards.Clear();
	}
}
