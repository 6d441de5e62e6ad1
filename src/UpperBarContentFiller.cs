using UnityEngine;
using UnityEngine.UI;

public class UpperBarContentFiller : MonoBehaviour {

    public Text cashText;

    public Text medalText;

    /// <summary>
    /// Cash and medal texts are updated after all calls are completed. Just to be sure there is no room of eror
    /// </summary>
    void LateUpdate()
    {
        // Both labels are rewritten every frame from GameStatisticsManager, so totals need no
        // change notification.
        medalText.text = GameStatisticsManager.Instance.totalMedals +"";

        cashText.text = GameStatisticsManager.Instance.totalCash + "";
    }
}
