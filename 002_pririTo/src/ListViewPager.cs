using UnityEngine;
using pririTo;

/// <summary>
/// List view only for 1 element. its slides with swipes
/// </summary>
public class ListViewPager : ListView
{
    public bool loopPages;						// able to setup pager to send the count from last to first and same with other direction
    public DotIndicator dotIndicator;			// optional dotIndicator script to mark the active element

    private int pageIndex;						// the active element's index
    private int lastPageIndex;					// the last active element's index
    private Pager pager;						// loops through the elements, can be configured to loop from last to first, page through pages and so on


    void Start()
    {
        DiagnosticManager.StartBegin(this);

        // since data can be provided from several ways and have to be initialized at different times, the data is not created yet
        base.Init();
        // Create sets up the pages for static elements or data that came before Start.
        if (pager == null)
        {
            pager = new Pager(0, elements.Count, loopPages);
        }

        DiagnosticManager.StartEnd(this);
    }

    // Rebuilds the list and sets the pager and the indicator to the new element count.
    public override void Create(object[] objects)
    {
        base.Create(objects);
        pageIndex = lastPageIndex = 0;
        // only show the first page
        hideAllElements();
        // Elements are keyed by integer strings here, so this works only when ids are indices, as
        // with static elements or useIntegerId.
        showElement(pageIndex);
        pager = new Pager(0, elements.Count, loopPages);
        if (dotIndicator)
        {
            dotIndicator.createIndicator(elements.Count);
        }
    }


    /// <summary>
    /// displays the next page (hides the last one)
    /// </summary>
    public void pageUp()
    {
        pageIndex = pager.pageUp();
        pageList();
    }

    /// <summary>
    /// displays the previous page (hides the last one)
    /// </summary>
    public void pageDown()
    {
        pageIndex = pager.pageDown();
        pageList();
    }

    private void pageList()
    {
        // Hiding and showing happen only on a real change, for example when a non-looping pager is
        // already at its last page and pageUp returns the same index.
        if (lastPageIndex != pageIndex)
        {
            hideAllElements();
            showElement(pageIndex);
            if (dotIndicator)
            {
                dotIndicator.setActiveDot(pageIndex);
            }
            Singleton<langManager>.instance.swapFonts();
        }
        lastPageIndex = pageIndex;
    }
}
