/*
 * Tracks a page index from 0 to pageCount minus one, stepping up or down and either wrapping at
 * the ends or stopping there.
 */
using UnityEngine;

public class Pager
{
    private int pageIndex;
    private int endIndex;
    private bool isLoop;

    public Pager(int startIndex, int pageCount, bool isLoop)
    {
        // A count of zero or less becomes one page, so endIndex is 0 and, starting at 0, both
        // directions return 0.
        if (pageCount <= 0)
        {
            pageCount = 1;
        }
        pageIndex = startIndex;
        endIndex = pageCount - 1;
        this.isLoop = isLoop;
    }

    public int pageUp()
    {
        if (isLoop)
        {
            // Example: three pages at index 2 step to 3, which passes endIndex 2 and wraps to 0.
            pageIndex++;
            if (pageIndex > endIndex)
            {
                pageIndex = 0;
            }
        }
        else
        {
            if (pageIndex < endIndex)
            {
                pageIndex++;
            }
        }
        return pageIndex;
    }

    public int pageDown()
    {
        if (isLoop)
        {
            pageIndex--;
            if (pageIndex < 0)
            {
                pageIndex = endIndex;
            }
        }
        else
        {
            if (pageIndex > 0)
            {
                pageIndex--;
            }
        }
        return pageIndex;
    }
}
