/*
 * Pages through store panels. Each call plays every tween backwards, steps the index with
 * wraparound, and plays the chosen page's tween forward.
 */
using UnityEngine;

public class StoreChangePage : MonoBehaviour
{
    public TweenPosition[] pages;

    int nPage;
    void ChangePageRight()
    {
        foreach (TweenPosition tp in pages)
        {
            tp.Play(false);
        }

        nPage++;

        // With 3 pages, going right from index 2 wraps to 0. Going left from 0 wraps to 2.
        if (nPage > pages.Length - 1)
        {
            nPage = 0;
        }

        pages[nPage].Play(true);
    }

    void ChangePageLeft()
    {
        foreach (TweenPosition tp in pages)
        {
            tp.Play(false);
        }

        nPage--;

        if (nPage < 0)
        {
            nPage = pages.Length - 1;
        }

        pages[nPage].Play(true);
    }
}
