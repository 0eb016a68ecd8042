/*
 * Each frame shows the sibling LoadingScreen's progress in an optional fill image and label, so
 * 0.456 reads "45%".
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    public Image Bar = null;
    public Text Text = null;
    private LoadingScreen ls;
    void Start()
    {
        ls = GetComponent<LoadingScreen>();
    }
    void Update()
    {
        if(Bar != null)
        {
            Bar.fillAmount = ls.Progress;
        }
        if(Text != null)
        {
            Text.text = (int)(ls.Progress * 100) + "%";
        }
    }
}
