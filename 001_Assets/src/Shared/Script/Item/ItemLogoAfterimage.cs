/*
 * Fades its label's alpha from the value it had at Awake down to 0 over lifeMaxFrame Updates, then
 * destroys its object. With lifeMaxFrame at 1 it lasts a single Update.
 */
using UnityEngine;

public class ItemLogoAfterimage : MonoBehaviour
{
    void Awake()
    {
        myItemLogoLabel = GetComponent<ItemLogoLabel>();
        lifeNowFrame = lifeMaxFrame;
        startAlpha = myItemLogoLabel.alpha;
    }

    void Update()
    {
        // On the first frame the alpha is start / 1 * 1 = start. The count then drops to 0 and the
        // object is destroyed.
        myItemLogoLabel.alpha = startAlpha / lifeMaxFrame * lifeNowFrame;
        --lifeNowFrame;
        if (lifeNowFrame <= 0)
        {
            Destroy(gameObject);
        }
    }

    private ItemLogoLabel myItemLogoLabel;
    private float startAlpha;
    private float lifeNowFrame;
    private float lifeMaxFrame = 1;
}
