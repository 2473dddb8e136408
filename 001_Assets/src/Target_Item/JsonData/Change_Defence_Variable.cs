/// <summary>
/// Groups exchange state as fields: the hand, the view positions, the touch source, the selection
/// flag, the result digit and number, the candidate cards and the two cards being swapped, along
/// with a ProgressOfTime timer created in Awake. Initialize pulls references from Effects and
/// resets results to -1 and card references to null.
/// </summary>
public class Change_Defence_Variable : UnityEngine.MonoBehaviour
{
    //・フィールド
    //画面係
    public System.Collections.Generic.List<Card_Object> myCards;

    //カード係
    public UnityEngine.Transform viewCardPosition;
    public System.Collections.Generic.List<UnityEngine.Transform> viewCardPositions;

    //タッチ係
    public Touch_Effects touch;

    //カード生成位置
    public float cardCreatePoint = 0.15f;

    //状態係
    //現在選択中
    public bool isSelecting { get; set; }

    //効果中の経過時間
    public ProgressOfTime effectInTime { get; set; }

    //結果
    public int changeDigit { get; set; }
    public int newNumber { get; set; }

    //一時作成されたカード
    public System.Collections.Generic.List<Card_Object> selectCards { get; set; }
    public int selectDigit { get; set; }

    //入れ替え元
    public Card_Object changeCard { get; set; }

    //入れ替え先
    public Card_Object newCard { get; set; }

    /// <summary>
    /// The timer must exist before Initialize, which calls StopProgress on it.
    /// </summary>
    void Awake() {
        effectInTime = ProgressOfTime.Instantiate<ProgressOfTime>(this.transform);
    }

    /// <summary>
    /// Effects.CardEffects and Effects.TouchEffects must already be set up. myCards and
    /// viewCardPositions share the list objects held by Effects rather than copying them.
    /// </summary>
    public void Initialize() {
        //画面係
        myCards = Effects.CardEffects.myCards;

        //カード係
        viewCardPosition = Effects.CardEffects.viewCardPosition.transform;
        viewCardPositions = Effects.CardEffects.viewCardPositions;

        //タッチ係
        touch = Effects.TouchEffects;

        //状態係
        isSelecting = false;
        effectInTime.StopProgress();

        //結果
        changeDigit = -1;
        newNumber = -1;

        //一時作成されたカード
        selectCards = new System.Collections.Generic.List<Card_Object>();
        // -1 marks that no candidate is chosen.
        selectDigit = -1;

        //入れ替え元
        changeCard = null;

        //入れ替え先
        newCard = null;
    }
}
