/*
 * Shows and hides the start and finish dialog panels. OpenPopup maps "start" to the start panel
 * and both "dialog" and "finish" to the finish panel, and other strings change nothing. Start
 * requires an object named "CF2-Canvas".
 */
using ControlFreak2;
using UnityEngine;

public class MainExitOpener : MonoBehaviour
{
    public GameObject popupPrefab;
    public GameObject finish;
    public GameObject start;
    protected Canvas m_canvas;

    GameObject popup;
    protected void Start()
    {
        m_canvas = GameObject.Find("CF2-Canvas").GetComponent<Canvas>();
    }

    public void CloseStartDialog()
    {
        start.SetActive(false);
    }
    public void CloseFinishDialog()
    {
        finish.SetActive(false);
    }
    public virtual void OpenPopup(string gelen)
    {
        if(gelen=="dialog")
        {
        finish.SetActive(true);
        }
        if (gelen == "finish")
        {
            finish.SetActive(true);
        }
        if (gelen == "start")
        {
            start.SetActive(true);
        }
    }
}
