/*
 * Plays the slash-number reveal. Awake places the labels. Start loads the number card texture
 * named by Effect.Slash.Result and starts MainRoutine. The routine runs three phases on the shared
 * timer. In the first, the back cards spin and rise while the text fades in. In the second, the
 * slash halves fly apart and fade. In the third, the text and number card fade out. Finally it
 * destroys its own object, which the callers polling for null use as the signal that it is done.
 */
using System.Collections;
using UnityEngine;

public class DispSlashNumberScript : MonoBehaviour
{
    private IEnumerator MainRoutine()
    {
        Progress2Value<float> textTranslate = new Progress2Value<float>(65, 85);
        Progress2Value<float> textAlpha = new Progress2Value<float>(0.0f, 1.0f);
        // The back cards make two full turns (720°) over the one-second phase.
        Progress2Value<Vector3> backCardRotation = new Progress2Value<Vector3>(Vector3.zero, new Vector3(0, 720, 0));
        Progress2Value<float> backCardTranslate = new Progress2Value<float>(83, 103);

        timer.StartTime(1.0f);
        while (timer.isRunning)
        {
            text.GetComponent<GUIObjectBase>().positionY = textTranslate.GetNowValue(timer.progress);
            text.GetComponent<GUIMeshBase>().alpha = textAlpha.GetNowValue(timer.progress);
            backCards.transform.localEulerAngles = backCardRotation.GetNowValue(timer.progress);
            backCards.GetComponent<GUIObjectBase>().positionY = backCardTranslate.GetNowValue(timer.progress);
            // Both back cards reuse the text's fade-in values.
            backCard1.GetComponent<GUIMeshBase>().alpha = textAlpha.GetNowValue(timer.progress);
            backCard2.GetComponent<GUIMeshBase>().alpha = textAlpha.GetNowValue(timer.progress);
            yield return 0;
        }

        // The slash halves and the number card become visible only once the spin ends. backCards
        // is destroyed here and must not be used afterwards.
        slashCardTop.renderer.enabled = true;
        slashCardBottom.renderer.enabled = true;
        numberCard.renderer.enabled = true;
        Destroy(backCards);
        
        yield return new WaitForSeconds(0.25f);

        // The top half moves from its local origin to 50 left and 30 up, and the bottom half
        // mirrors it (50 right, 30 down), while both fade from 1 to 0.
        Progress2Value<Vector3> slashTopTranslate = new Progress2Value<Vector3>(Vector3.zero, new Vector3(-50, 30, 0));
        Progress2Value<Vector3> slashBottomTranslate = new Progress2Value<Vector3>(Vector3.zero, new Vector3(50, -30, 0));
        Progress2Value<float> slashCardAlpha = new Progress2Value<float>(1.0f, 0.0f);

        timer.StartTime(0.25f);
        Effects.SoundEffects.CardRotation.Play();
        while (timer.isRunning)
        {
            slashCardTop.transform.localPosition = slashTopTranslate.GetNowValue(timer.progress);
            slashCardBottom.transform.localPosition = slashBottomTranslate.GetNowValue(timer.progress);
            slashCardTop.GetComponent<GUIMeshBase>().alpha = slashCardAlpha.GetNowValue(timer.progress);
            slashCardBottom.GetComponent<GUIMeshBase>().alpha = slashCardAlpha.GetNowValue(timer.progress);
            yield return 0;
        }

        yield return new WaitForSeconds(0.75f);

        // Only the end values change. textAlpha now ends at 0, and the number card reuses it for
        // its own fade.
        textTranslate.SetEndValue(75);
        textAlpha.SetEndValue(0);
        Progress2Value<float> numberCardTranslate = new Progress2Value<float>(103, 93);

        timer.StartTime(0.25f);
        while (timer.isRunning)
        {
            text.GetComponent<GUIObjectBase>().positionY = textTranslate.GetNowValue(timer.progress);
            text.GetComponent<GUIMeshBase>().alpha = textAlpha.GetNowValue(timer.progress);
            numberCard.GetComponent<GUIObjectBase>().positionY = numberCardTranslate.GetNowValue(timer.progress);
            numberCard.GetComponent<GUIMeshBase>().alpha = textAlpha.GetNowValue(timer.progress);
            // The X position is reapplied every frame while the number card moves.
            GameObjectEditor.SetSlashNumberPositionX();
            yield return 0;
        }

        // Destroying the object ends this routine and makes the null checks in
        // Slash_Attack_DispSlashNumber and Slash_Defence_DispSlashNumber succeed.
        Destroy(gameObject);
    }

    void Awake()
    {
        GameObjectEditor.SetLabelTexturePath("Slash Number Text", LangMsg.Item_Slash_Text001);
        GameObjectEditor.SetSlashNumberFragmentPositionX();
        GameObjectEditor.SetSlashNumberPositionX();
    }


    void Start()
    {
        // The timer must exist before MainRoutine starts, since every phase calls StartTime on it.
        timer = new Time2Progress(0);
        // The slash number string is appended to the path. For example, "7" loads
        // ".../large/l_card7".
        numberCard.GetComponent<GUIMeshBase>().texture = Resources.Load("item/production/card/large/l_card" + Effect.Slash.Result.GetSlashNumber()) as Texture;

        StartCoroutine(MainRoutine());
    }

    public GameObject text;
    public GameObject backCards;
    public GameObject backCard1;
    public GameObject backCard2;
    public GameObject slashCardTop;
    public GameObject slashCardBottom;
    public GameObject numberCard;

    Time2Progress timer;
}
