/*
 * Computes the slash number as the largest card number minus the smallest and stores it as a
 * string in Effect.Slash.Result.
 */
using System.Collections.Generic;

public class SlashInternalFunction
{
    public static void SetSlashNumber(List<Card_Object> slashCards)
    {
        // The starting values -1 and 10 are beaten by any number from 0 to 9. For example, 2, 7
        // and 5 give "5". An empty list gives -1 - 10 = "-11".
        int maxValue = -1;
        int minValue = 10;

        foreach (Card_Object nowCards in slashCards)
        {
            if (nowCards.number > maxValue)
            {
                maxValue = nowCards.number;
            }
            if (nowCards.number < minValue)
            {
                minValue = nowCards.number;
            }
        }

        Effect.Slash.Result.SetSlashNumber((maxValue - minValue).ToString());
    }
}
