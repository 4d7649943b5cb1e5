/*
 * Fills a difficulty-selection panel for one stage from StageData. SetStageData picks the stage
 * name and image sprites by id 1 to 4 and writes the easy, normal and hard high scores into
 * ScoreText children. For each difficulty it then styles its button as open or locked from that
 * stage's flags. Start caches a scene object named PopUpPanel, which OnPassiveCallback later
 * deactivates, so Start must run before that callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectDifficulty : MonoBehaviour
{
    /// <summary>
    /// Holds whatever GameObject.Find returned in Start; Find skips inactive objects, so an
    /// inactive PopUpPanel leaves this null.
    /// </summary>
    GameObject mPopUpPanel;

    /// <summary>
    /// Inspector-assigned art. Stage1 to Stage4 sprites are chosen by id, the Siori sprites are
    /// button backgrounds, SioriDisabled serves every locked difficulty, and the Gray Font sprites
    /// are the locked labels.
    /// </summary>
    public Sprite Stage1Name;
    public Sprite Stage2Name;
    public Sprite Stage3Name;
    public Sprite Stage4Name;
    public Sprite Stage1Image;
    public Sprite Stage2Image;
    public Sprite Stage3Image;
    public Sprite Stage4Image;
    public Sprite SioriEasy;
    public Sprite SioriNormal;
    public Sprite SioriHard;
    public Sprite SioriDisabled;
    public Sprite FontEasy;
    public Sprite FontNormal;
    public Sprite FontHard;
    public Sprite FontEasyGray;
    public Sprite FontNormalGray;
    public Sprite FontHardGray;
    // Use this for initialization
    void Start()
    {
        // GameObject.Find searches the whole scene, so the panel need not be a child of this
        // object.
        mPopUpPanel = GameObject.Find("PopUpPanel");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetStageData(int id, StageData data)
    {
        // Ids outside 1 to 4 keep the previous name and image sprites, yet the scores and buttons
        // below still update from data.GetStage(id).
        switch (id)
        {
            case 1:
                gameObject.transform.FindChild("StageName").transform.GetComponent<Image>().sprite = Stage1Name;
                gameObject.transform.FindChild("StageImage").transform.GetComponent<Image>().sprite = Stage1Image;
                break;
            case 2:
                gameObject.transform.FindChild("StageName").transform.GetComponent<Image>().sprite = Stage2Name;
                gameObject.transform.FindChild("StageImage").transform.GetComponent<Image>().sprite = Stage2Image;
                break;
            case 3:
                gameObject.transform.FindChild("StageName").transform.GetComponent<Image>().sprite = Stage3Name;
                gameObject.transform.FindChild("StageImage").transform.GetComponent<Image>().sprite = Stage3Image;
                break;
            case 4:
                gameObject.transform.FindChild("StageName").transform.GetComponent<Image>().sprite = Stage4Name;
                gameObject.transform.FindChild("StageImage").transform.GetComponent<Image>().sprite = Stage4Image;
                break;
        }

        // Each difficulty row needs a child path Easy, Normal or Hard, then Score, holding a
        // ScoreText; a missing child makes FindChild return null and the call throws.
        transform.FindChild("Easy").FindChild("Score").GetComponent<ScoreText>().UpdateScore(data.GetStage(id).easyHighScore);
        transform.FindChild("Normal").FindChild("Score").GetComponent<ScoreText>().UpdateScore(data.GetStage(id).normalHighScore);
        transform.FindChild("Hard").FindChild("Score").GetComponent<ScoreText>().UpdateScore(data.GetStage(id).hardHighScore);

        // An open difficulty gets its coloured background and label, becomes clickable and plays
        // TopStageDifficultyButtonActive. A locked one gets SioriDisabled, a gray label, loses
        // interactability and has its animation stopped.
        if (data.GetStage(id).easyOpen) {
            gameObject.transform.FindChild("Easy").FindChild("Button").GetComponent<Image>().sprite = SioriEasy;
            gameObject.transform.FindChild("Easy").FindChild("Button").FindChild("Image").GetComponent<Image>().sprite = FontEasy;
            gameObject.transform.FindChild("Easy").FindChild("Button").GetComponent<Button>().interactable = true;
            gameObject.transform.FindChild("Easy").FindChild("Button").GetComponent<Animation>().Play("TopStageDifficultyButtonActive");
        } else
        {
            gameObject.transform.FindChild("Easy").FindChild("Button").GetComponent<Image>().sprite = SioriDisabled;
            gameObject.transform.FindChild("Easy").FindChild("Button").FindChild("Image").GetComponent<Image>().sprite = FontEasyGray;
            gameObject.transform.FindChild("Easy").FindChild("Button").GetComponent<Button>().interactable = false;
            gameObject.transform.FindChild("Easy").FindChild("Button").GetComponent<Animation>().Stop();
        }

        // Same open or locked styling as Easy, using the Normal sprites.
        if (data.GetStage(id).normalOpen)
        {
            gameObject.transform.FindChild("Normal").FindChild("Button").GetComponent<Image>().sprite = SioriNormal;
            gameObject.transform.FindChild("Normal").FindChild("Button").FindChild("Image").GetComponent<Image>().sprite = FontNormal;
            gameObject.transform.FindChild("Normal").FindChild("Button").GetComponent<Button>().interactable = true;
            gameObject.transform.FindChild("Normal").FindChild("Button").GetComponent<Animation>().Play("TopStageDifficultyButtonActive");
        }
        else
        {
            gameObject.transform.FindChild("Normal").FindChild("Button").GetComponent<Image>().sprite = SioriDisabled;
            gameObject.transform.FindChild("Normal").FindChild("Button").FindChild("Image").GetComponent<Image>().sprite = FontNormalGray;
            gameObject.transform.FindChild("Normal").FindChild("Button").GetComponent<Button>().interactable = false;
            gameObject.transform.FindChild("Normal").FindChild("Button").GetComponent<Animation>().Stop();
        }

        // Same open or locked styling as Easy, using the Hard sprites.
        if (data.GetStage(id).hardOpen)
        {
            gameObject.transform.FindChild("Hard").FindChild("Button").GetComponent<Image>().sprite = SioriHard;
            gameObject.transform.FindChild("Hard").FindChild("Button").FindChild("Image").GetComponent<Image>().sprite = FontHard;
            gameObject.transform.FindChild("Hard").FindChild("Button").GetComponent<Button>().interactable = true;
            gameObject.transform.FindChild("Hard").FindChild("Button").GetComponent<Animation>().Play("TopStageDifficultyButtonActive");
        }
        else
        {
            gameObject.transform.FindChild("Hard").FindChild("Button").GetComponent<Image>().sprite = SioriDisabled;
            gameObject.transform.FindChild("Hard").FindChild("Button").FindChild("Image").GetComponent<Image>().sprite = FontHardGray;
            gameObject.transform.FindChild("Hard").FindChild("Button").GetComponent<Button>().interactable = false;
            gameObject.transform.FindChild("Hard").FindChild("Button").GetComponent<Animation>().Stop();
        }
    }

    public void OnPassiveCallback()
    {
        // Needs Start to have cached the panel; if Find returned null there, this throws.
        mPopUpPanel.SetActive(false);
    }

    /// <summary>
    /// Empty body; calling it changes nothing.
    /// </summary>
    public void OnActiveCallback()
    {

    }
}
