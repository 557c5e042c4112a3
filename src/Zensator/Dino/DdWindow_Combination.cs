/*
 * Drives a two-item combination window. Each time the window is enabled it resets its slots,
 * copies icons and labels from the inventory slots at the same indexes, and titles the target item
 * from the shared DdScene_MainGame.instance._state. OnClick_CombinationCheck accepts exactly two
 * ticked slots whose labels form a known pair. On a match it shows the Success panel and hides
 * this window; otherwise it shows Fail with a reason. OnClick_MixSuccess reads _state again to
 * swap the two parts for the built item in the inventory, show a tip and advance _state. The label
 * text is the only link between what the player ticks and the recipe that matches.
 */
using DG.Tweening;
using Zensator.DinoDungeonExplorer;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Zensator.Dino
{
    /// <summary>
    /// Relies on ItemSlot and Inventory being index-aligned: ItemSlot[i] shows Inventory[i], so
    /// ItemSlot must have at least as many elements as Inventory or ListSetting indexes past its
    /// end.
    /// </summary>
    public class DdWindow_Combination : DdBaseObject
    {

        /// <summary>
        /// Toggle objects, each with children named Background (Image) and Label (Text) that are
        /// looked up by name; the label text is what the recipe checks compare.
        /// </summary>
        public GameObject[] ItemSlot;
        /// <summary>
        /// Objects carrying a DdInventorySlot; only its ItemIcon sprite and ItemString are read
        /// here.
        /// </summary>
        public GameObject[] Inventory;
        public Text Title;
        /// <summary>
        /// Number of ticked toggles from the last check; reset to 0 by Clear and again at the start
        /// of each check.
        /// </summary>
        public int CheckCount;
        /// <summary>
        /// Panel shown, with Fail_text set, when a check rejects the selection; this window stays
        /// open behind it so the player can change the ticks.
        /// </summary>
        public GameObject Fail;
        public Text Fail_text;
        /// <summary>
        /// Shown on a match after Success_text is set to the built item's name; this window is
        /// hidden at the same time.
        /// </summary>
        public GameObject Success;
        public Text Success_text;
        /// <summary>
        /// Its Animator plays Hint_Active after most successful mixes; the Stage5_QuizTime branch
        /// skips it.
        /// </summary>
        public GameObject Hint;
        /// <summary>
        /// Its first child must contain an object named Page3 with a DdDungeonPage, which the crown
        /// branch of OnClick_MixSuccess searches.
        /// </summary>
        public GameObject StageRoot;



        /// <summary>
        /// Runs each time the window is shown, including after a success hides it, so stale ticks
        /// and labels never carry over. Clear must run first, because ListSetting only writes
        /// sprites into slots that have an icon.
        /// </summary>
        public void OnEnable()
        {
            Clear();
            ListSetting();
        }
        /// <summary>
        /// Hides every slot background by zero alpha and a null sprite, blanks each label, unticks
        /// each toggle and resets the title to its bare prefix.
        /// </summary>
        public void Clear()
        {
            Title.text = "만들아이템 : ";
            CheckCount = 0;
            foreach (GameObject Slot in ItemSlot)
            {
                // Color is a struct, so the copy is changed and then written back; changing alpha
                // on the copy alone would not reach the Image.
                var color = Slot.transform.Find("Background").GetComponent<Image>().color;
                color.a = 0f;
                Slot.transform.Find("Background").GetComponent<Image>().sprite = null;
                Slot.transform.Find("Background").GetComponent<Image>().color = color;
                Slot.transform.Find("Label").GetComponent<Text>().text = "";
                Slot.GetComponent<Toggle>().isOn = false;
            }
        }
        /// <summary>
        /// Copies each inventory slot into the matching combination slot and makes a slot tickable
        /// only when its label ends up non-empty; it then picks the title from _state.
        /// </summary>
        public void ListSetting()
        {
            for (int i = 0; i < Inventory.Length; i++)
            {
                // A slot with an icon gets that sprite at full opacity; a slot without one keeps
                // the hidden background from Clear and has its label blanked.
                if (Inventory[i].GetComponent<DdInventorySlot>().ItemIcon.sprite != null)
                {
                    var color = ItemSlot[i].transform.Find("Background").GetComponent<Image>().color;
                    color.a = 1f;
                    ItemSlot[i].transform.Find("Background").GetComponent<Image>().sprite = Inventory[i].GetComponent<DdInventorySlot>().ItemIcon.sprite;
                    ItemSlot[i].transform.Find("Background").GetComponent<Image>().color = color;
                }
                else if (Inventory[i].GetComponent<DdInventorySlot>().ItemIcon.sprite == null)
                {
                    ItemSlot[i].transform.Find("Label").GetComponent<Text>().text = "";
                }
                // The label comes from ItemString independently of the icon, so a slot with text
                // but no sprite is still tickable.
                if (Inventory[i].GetComponent<DdInventorySlot>().ItemString != "")
                {
                    ItemSlot[i].transform.Find("Label").GetComponent<Text>().text = Inventory[i].GetComponent<DdInventorySlot>().ItemString;
                }
                // An empty label means nothing to combine, so the toggle is locked; e.g. an
                // inventory slot whose ItemString is "" leaves its toggle non-interactable.
                if (ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "")
                {
                    ItemSlot[i].GetComponent<Toggle>().interactable = false;
                }
                else if (ItemSlot[i].transform.Find("Label").GetComponent<Text>().text != "")
                {
                    ItemSlot[i].GetComponent<Toggle>().interactable = true;
                }
            }
            // The checks run in order and a later match overwrites Title. When _state passes both
            // the Stage2_Crown range test and one of the equality tests below it, the later title
            // wins; a state matching none keeps the prefix set by Clear.
            if (DdScene_MainGame.instance._state == eCombinationState.Stage1_Dragonfly)
            {
                Title.text = "만들아이템 : 잠자리채";
            }
            if (DdScene_MainGame.instance._state >= eCombinationState.Stage2_Crown)
            {
                Title.text = "만들아이템 : 진주 박힌 왕관";
            }
            if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1)
            {
                Title.text = "만들아이템 : 미끼를 걸어둔 낚싯대";
            }
            if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Knife)
            {
                Title.text = "만들아이템 : 정글칼";
            }
            if(DdScene_MainGame.instance._state == eCombinationState.Stage5_QuizTime)
            {
                Title.text = "만들아이템 : 도끼";
            }
        }

        /// <summary>
        /// Counts ticked toggles and accepts exactly two. Zero or one, and three or more, each show
        /// Fail with their own message and return before any label is read.
        /// </summary>
        public void OnClick_CombinationCheck()
        {
            CheckCount = 0;
            for (int i = 0; i < ItemSlot.Length; i++)
            {
                if (ItemSlot[i].GetComponent<Toggle>().isOn)
                {
                    CheckCount++;
                }
            }
            Debug.Log("CheckCount : " + CheckCount.ToString());
            if (CheckCount < 2)
            {
                Debug.Log("선택한 아이템 갯수가 적습니다.");
                Fail.SetActive(true);
                Fail_text.text = "선택한 아이템 갯수가 적습니다.";
                return;
            }
            else if(CheckCount >= 3)
            {
                Debug.Log("선택한 아이템 갯수가 너무 많습니다.");
                Fail.SetActive(true);
                Fail_text.text = "선택한 아이템 갯수가 너무 많습니다.";
                return;
            }
            else if (CheckCount == 2)
            {
                // Set once a pair matches; used both to stop the outer scan and to decide whether
                // Fail is shown.
                bool isSuccess = false;
                for (int i = 0; i < ItemSlot.Length; i++)
                {
                    if (ItemSlot[i].GetComponent<Toggle>().isOn)
                    {
                        // Succeeds when one ticked label is in this first list and another is its
                        // part in the second list. The stage checked in OnClick_MixSuccess decides
                        // which items are swapped.
                        if(ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "잠자리채(위)" || 
                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "왕관" || 
                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "낚싯대" || 
                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "칼날" ||
                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "도끼-날")
                        {
                            // Scans all ticked slots for the partner of slot i. Example: ticking
                            // the two dragonfly halves gives CheckCount 2. Slot i holds the
                            // first-list half and slot a the matching second-list half, so the
                            // condition below holds.
                            for(int a = 0; a < ItemSlot.Length; a++)
                            {
                                if (ItemSlot[a].GetComponent<Toggle>().isOn)
                                {
                                    // && binds tighter than ||, so each line is one label pair.
                                    // Slot i must hold the first part and slot a its partner, and
                                    // since both loops scan every slot, the order of ticking does
                                    // not matter.
                                    if (ItemSlot[a].transform.Find("Label").GetComponent<Text>().text == "잠자리채(아래)" && ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "잠자리채(위)" ||
                                        ItemSlot[a].transform.Find("Label").GetComponent<Text>().text == "진주" && ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "왕관" ||
                                        ItemSlot[a].transform.Find("Label").GetComponent<Text>().text == "미끼" && ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "낚싯대" ||
                                        ItemSlot[a].transform.Find("Label").GetComponent<Text>().text == "손잡이" && ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "칼날" ||
                                        ItemSlot[a].transform.Find("Label").GetComponent<Text>().text == "도끼-손잡이" && ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "도끼-날")
                                    {
                                        Debug.Log("조합성공");
                                        // The success text is picked from slot i's label. Only the
                                        // dragonfly pair sets _state here, to Dragonfly_UnLock,
                                        // which OnClick_MixSuccess then tests.
                                        if(ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "잠자리채(위)" ||
                                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "잠자리채(아래)")
                                        {
                                            Success_text.text = "잠자리채 획득!";
                                            DdScene_MainGame.instance._state = eCombinationState.Dragonfly_UnLock;
                                        }
                                        else if(ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "진주" ||
                                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "왕관")
                                        {
                                            Success_text.text = "진주박힌 왕관 획득!";
                                        }
                                        else if (ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "낚싯대" ||
                                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "미끼")
                                        {
                                            Success_text.text = "미끼를 걸어둔 낚싯대 획득!";
                                        }
                                        else if (ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "칼날" ||
                                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "손잡이")
                                        {
                                            Success_text.text = "정글칼 획득!";
                                        }
                                        else if (ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "도끼-날" ||
                                            ItemSlot[i].transform.Find("Label").GetComponent<Text>().text == "도끼-손잡이")
                                        {
                                            Success_text.text = "도끼 획득!";
                                        }
                                        Success.SetActive(true);
                                        isSuccess = true;
                                        // Hiding this window means the next OnEnable rebuilds the
                                        // slots from the updated inventory.
                                        gameObject.SetActive(false);
                                        // Exits the inner loop; the isSuccess check below exits
                                        // the outer one.
                                        break;
                                    }
                                }
                            }
                            if(isSuccess == true)
                            {
                                break;
                            }
                        }
                    }
                }
                // Reached when two items are ticked but no pair matched, e.g. two first-list parts
                // or two unrelated items.
                if(isSuccess == false)
                {
                    Debug.Log("조합실패");
                    Fail.SetActive(true);
                    Fail_text.text = "선택한 아이템이 올바르지 않습니다.";
                }
            }
           
        }

        /// <summary>
        /// Picks the inventory swap from _state, not from which slots were ticked, so _state must
        /// already name the stage whose recipe just succeeded. Each branch hides Success, removes
        /// two item IDs, adds one and shows a tip.
        /// </summary>
        public void OnClick_MixSuccess()
        {
            // Dragonfly_UnLock is set by OnClick_CombinationCheck; this branch leaves _state
            // unchanged.
            if (DdScene_MainGame.instance._state == eCombinationState.Dragonfly_UnLock)
            {
                Success.SetActive(false);
                MainGame.Setting.Inventory.RemoveItem("Item10");
                MainGame.Setting.Inventory.RemoveItem("Item11");
                MainGame.Setting.Inventory.AddItem("Item14");
                Hint.GetComponent<Animator>().Play("Hint_Active");
                // TI is switched off before its text changes and back on before TI_Active plays,
                // so the tip shows again with the new text even if it was already visible.
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.TI_text.text = "잠자리채로 무엇을 잡을 수 있을까요?";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
            }
            else if (DdScene_MainGame.instance._state >= eCombinationState.Stage2_Crown && DdScene_MainGame.instance._state < eCombinationState.FindTheEnding_Stage2)
            {
                Success.SetActive(false);
                MainGame.Setting.Inventory.RemoveItem("Item43");
                MainGame.Setting.Inventory.RemoveItem("Item44");
                MainGame.Setting.Inventory.AddItem("Item45");
                Hint.GetComponent<Animator>().Play("Hint_Active");
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.TI_text.text = "이전 단계로 돌아갈 수 있을 것 같아요";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                // Searches Page3 under StageRoot's first child for the object that rewards Item46,
                // activates it and moves _state to SignActive_1_3. If no object matches, _state
                // keeps its current value.
                DdDungeonPageObject[] page3 = StageRoot.transform.GetChild(0).Find("Page3").GetComponent<DdDungeonPage>()._pageObjects;
                foreach (DdDungeonPageObject go in page3)
                {
                    if (go.GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item46")
                    {
                        go.gameObject.SetActive(true);
                        go.GetComponent<Animator>().Play("1_3Back_Active");
                        DdScene_MainGame.instance._state = eCombinationState.SignActive_1_3;
                        break;
                    }
                }
            }
            // These later checks are separate ifs rather than else-ifs, so they run after the
            // first two branches and test whatever _state those branches left.
            if (DdScene_MainGame.instance._state == eCombinationState.Stage2_1)
            {
                Success.SetActive(false);
                MainGame.Setting.Inventory.RemoveItem("Item53");
                MainGame.Setting.Inventory.RemoveItem("Item54");
                MainGame.Setting.Inventory.AddItem("Item74");
                Hint.GetComponent<Animator>().Play("Hint_Active");
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.TI_text.text = "미끼를 걸어둔 낚싯대로 무엇을 잡을 수 있을까요?";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                DdScene_MainGame.instance._state = eCombinationState.Stage2_1_Fish;
            }
            if(DdScene_MainGame.instance._state == eCombinationState.Stage2_1_Knife)
            {
                Success.SetActive(false);
                MainGame.Setting.Inventory.RemoveItem("Item59");
                MainGame.Setting.Inventory.RemoveItem("Item75");
                MainGame.Setting.Inventory.AddItem("Item76");
                Hint.GetComponent<Animator>().Play("Hint_Active");
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.TI_text.text = "정글칼로 나무를 자를 수 있을 것 같아요";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                DdScene_MainGame.instance._state = eCombinationState.Stage2_1_Tree;
            }
            if(DdScene_MainGame.instance._state == eCombinationState.Stage5_QuizTime)
            {
                // Unlike the other branches, this one does not play the Hint animation.
                Success.SetActive(false);
                MainGame.Setting.Inventory.RemoveItem("Item86");
                MainGame.Setting.Inventory.RemoveItem("Item87");
                MainGame.Setting.Inventory.AddItem("Item65");
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.TI_text.text = "도끼로 나무를 자를 수 있을 것 같아요";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                DdScene_MainGame.instance._state = eCombinationState.Stage5_HitTree;
            }
        }
    }
}
