/*
 * Pages through one help topic's page objects, showing one page at a time. InitLastPage resets to
 * page 0, takes the page count, shows the first page and sets the arrows. Previous and Next move
 * one page, hide the page left behind, show the new one, toggle the arrows at each end and refresh
 * the page label.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class HelpPage : MonoBehaviour 
{
    public Text text_PageNumber;
    public GameObject PreviousObj;
    public GameObject NextObj;
    
    /// <summary>
    /// Current page index, counting from 0.
    /// </summary>
    private int FristPage = 0;
    /// <summary>
    /// Page count rather than the last index; Next stops at LastPage - 1.
    /// </summary>
    private int LastPage = 1;
    
    private GameObject[] contentsArray;
    
    public void InitLastPage(int _LastPage, GameObject[] PageContents)
    {
        FristPage = 0;
        LastPage = _LastPage;
        
        if(PageContents != null)
        {
            contentsArray = PageContents;
            contentsArray[FristPage].SetActive(true);
        }
        
        OnChangePage(FristPage);
        
        InitContentsButtonControl();
    }
    
    public void OnClick_PreviousPage()
    {
        if(FristPage <= 0)
            return;
        
        FristPage--;
        
        if(FristPage <= 0)
            PreviousObj.SetActive(false);
        else
            PreviousObj.SetActive(true);
        
        if(LastPage > 1)
            NextObj.SetActive(true);
        
        if(contentsArray != null)
        {
            if(contentsArray.Length > FristPage)
            {
                // Going back from page i hides page i+1, the page just left.
                contentsArray[FristPage+1].SetActive(false);
                contentsArray[FristPage].SetActive(true);
            }
        }
        
        OnChangePage(FristPage);
    }
    
    public void Onclick_NextPage()
    {
        // For example, with 3 pages Next works from pages 0 and 1, and on reaching page 2 the Next
        // arrow hides.
        if(LastPage-1 <= FristPage)
            return;
        
        FristPage++;
        
        if(LastPage-1 <= FristPage)
        {
            NextObj.SetActive(false);
        }
        else
        {
            NextObj.SetActive(true);
        }
        
        if(FristPage > 0)
        {
            PreviousObj.SetActive(true);
        }
        
        if(contentsArray != null)
        {
            contentsArray[FristPage-1].SetActive(false);
            contentsArray[FristPage].SetActive(true);
        }
        
        OnChangePage(FristPage);
    }
    
    /// <summary>
    /// Shows the page number as "current/last", counting from 1.
    /// </summary>
    private void OnChangePage(int _page)
    {
        if(null != text_PageNumber)
            text_PageNumber.text = string.Format("{0}/{1}", _page + 1, LastPage);
    }
    
    private void InitContentsButtonControl()
    {
        if(null != PreviousObj)
            PreviousObj.SetActive(false);
        
        if(contentsArray != null)
        {
            // On opening, the Next arrow hides only when the first page is also the last, i.e. a
            // single page. Without a page array, Next shows.
            if(contentsArray.Length - 1 == FristPage)
            {
                if(null != NextObj)
                    NextObj.SetActive(false);
            }
            else
            {
                if(null != NextObj)
                    NextObj.SetActive(true);
            }
        }
        else
        {
            if(null != NextObj)
                NextObj.SetActive(true);
        }
    }
}
