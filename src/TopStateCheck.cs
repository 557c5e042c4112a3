/*
 * Drives puzzle and door progress for the dungeon page object that is this object's parent,
 * reading that page's Setting for doors, stones and jewels. The door methods play animations and
 * write the shared scene state on DdScene_MainGame.instance. Statecheck and TopCheck each act only
 * once all three of their marker objects are inactive. The close methods are what hide those
 * markers, so they must run before the matching check can pass.
 */
using UnityEngine;

public class TopStateCheck : MonoBehaviour
{
    public GameObject RedCheck;
    public GameObject BlueCheck;
    public GameObject YellowCheck;

    public GameObject Smoke;
    public GameObject Y_Check;
    public GameObject B_Check;
    public GameObject G_Check;

    /// <summary>
    /// Acts only when both the up and down doors are active: it closes both, plays the page's door
    /// animation and sets the state to Door_Open. Otherwise it does nothing.
    /// </summary>
    public void DoorState()
    {
        var DP = transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>();
        if (DP.Setting.Door_up.activeSelf && DP.Setting.Door_down.activeSelf)
        {
            DP.Setting.Door_down.GetComponent<Animator>().Play("Block_Closing");
            DP.Setting.Door_up.GetComponent<Animator>().Play("Block_Closing");
            DP.GetComponent<Animator>().Play("Door_Active");
            Zensator.DinoDungeonExplorer.DdScene_MainGame.instance._state = Zensator.DinoDungeonExplorer.eCombinationState.Door_Open;
        }
    }

    public void DoorState2()
    {
        var DP = transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>();
        if (DP.Setting.Door_middle.activeSelf)
        {
            // The reward ID picks the left or right door animation. Any other ID plays no
            // animation, but the state below is still set.
            if (DP.Setting.RewardItemID == "Item26")
            {
                DP.GetComponent<Animator>().Play("1_2Door_Active");
            }
            else if (DP.Setting.RewardItemID == "Item27")
            {
                DP.GetComponent<Animator>().Play("1_2Door_Active_Right");
            }
            Zensator.DinoDungeonExplorer.DdScene_MainGame.instance._state = Zensator.DinoDungeonExplorer.eCombinationState.Door1_2_Open;
        }
    }
    /// <summary>
    /// Same as DoorState2 without the reward-ID choice: it always plays the left variant when the
    /// middle door is active.
    /// </summary>
    public void DoorState3()
    {
        var DP = transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>();
        if (DP.Setting.Door_middle.activeSelf)
        {
            DP.GetComponent<Animator>().Play("1_2Door_Active");
            Zensator.DinoDungeonExplorer.DdScene_MainGame.instance._state = Zensator.DinoDungeonExplorer.eCombinationState.Door1_2_Open;
        }
    }

    public void Statecheck()
    {
        if (!RedCheck.activeSelf && !BlueCheck.activeSelf && !YellowCheck.activeSelf)
        {
            Smoke.SetActive(true);

            // The closing animation runs on the parent page and on every stone in the Reds, Blues
            // and Yellows lists.
            transform.parent.GetComponent<Animator>().Play("2_1Stone_Closing");
            foreach (GameObject p in transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>().Setting.Reds)
            {
                p.GetComponent<Animator>().Play("2_1Stone_Closing");
            }
            foreach (GameObject p in transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>().Setting.Blues)
            {
                p.GetComponent<Animator>().Play("2_1Stone_Closing");
            }
            foreach (GameObject p in transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>().Setting.Yellows)
            {
                p.GetComponent<Animator>().Play("2_1Stone_Closing");
            }

            // Finds the DdDungeonPage on the "Page1" object under StageRoot's first child; Find
            // returns null if no child has that name.
            var pageObjects = transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>().Setting.StageRoot.transform.GetChild(0).Find("Page1").GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPage>()._pageObjects;
            // Only the first page object whose reward is "Item75" is activated and the state
            // changed; if none matches, the state stays as it was.
            for (int i = 0; i < pageObjects.Length; i++)
            {
                if (pageObjects[i].GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>().Setting.RewardItemID == "Item75")
                {
                    pageObjects[i].gameObject.SetActive(true);
                    Zensator.DinoDungeonExplorer.DdScene_MainGame.instance._state = Zensator.DinoDungeonExplorer.eCombinationState.Stage2_1_Knife;
                    break;
                }
            }
        }
    }

    public void TopCheck()
    {
        if (!Y_Check.activeSelf && !B_Check.activeSelf && !G_Check.activeSelf)
        {
            var DP = transform.parent.GetComponent<Zensator.DinoDungeonExplorer.DdDungeonPageObject>();
            DP.Setting.Jewel_Y.GetComponent<Animator>().Play("Stage5Stone_Closing");
            DP.Setting.Jewel_B.GetComponent<Animator>().Play("Stage5Stone_Closing");
            DP.Setting.Jewel_G.GetComponent<Animator>().Play("Stage5Stone_Closing");
            // Play only starts the animations, so GoPage6 runs in the same frame without waiting
            // for them to finish.
            DP.GoPage6();
            Debug.Log("끝");
        }
    }
    #region CloseObject
    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// RedClose, BlueClose and YellowClose clear the markers that Statecheck reads; Y_Close,
    /// B_Close and G_Close clear those read by TopCheck.
    /// </summary>
    public void RedClose()
    {
        RedCheck.SetActive(false);
    }

    public void BlueClose()
    {
        BlueCheck.SetActive(false);
    }

    public void YellowClose()
    {
        YellowCheck.SetActive(false);
    }

    public void Y_Close()
    {
        Y_Check.SetActive(false);
    }

    public void B_Close()
    {
        B_Check.SetActive(false);
    }

    public void G_Close()
    {
        G_Check.SetActive(false);
    }
    #endregion
}
