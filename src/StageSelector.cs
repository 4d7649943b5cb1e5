/*
 * Turns the Stage1 to Stage4 child buttons on or off from each stage's stageOpen flag in
 * StageData; a missing StageN child makes the lookup throw.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelector : MonoBehaviour
{

    public void SetStageData(StageData data)
    {
        SetEnabledButton(1, data.GetStage(1).stageOpen);
        SetEnabledButton(2, data.GetStage(2).stageOpen);
        SetEnabledButton(3, data.GetStage(3).stageOpen);
        SetEnabledButton(4, data.GetStage(4).stageOpen);
    }


    private void SetEnabledButton(int stageId, bool enabled)
    {
        GameObject stageButton = gameObject.transform.FindChild("Stage" + stageId.ToString()).gameObject;
        stageButton.GetComponent<Button>().interactable = enabled;
    }
}
