/*
 * Runs a numeric-entry quiz window: digits typed on an on-screen keypad build a number in
 * NumberText, a confirm button checks it against a quest answer looked up from
 * ExcelDataInfoManager by its current _grade and _random values, and a result panel reports the
 * outcome. Each OnClick_ResultOK_* handler belongs to one quiz placement in the dungeon; it
 * repeats the same lookup and comparison, then either unlocks that placement's reward in the
 * StageRoot page hierarchy or returns the player to the keypad. The Quiz, Answer and Result panels
 * are switched as a group, and Count carries the number of wrong confirmations across retries in
 * this window. The lookup must give the same quest between the confirm press and the result press
 * for both checks to agree.
 */
using DG.Tweening;
using Zensator.Dino;
using Zensator.Network;
using Zensator.UI;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Zensator.UI.JUIButton;
using static Zensator.UI.JWindow_base;
using Random = UnityEngine.Random;

namespace Zensator.DinoDungeonExplorer
{    
    /// <summary>
    /// MonoBehaviour-style window whose public fields are scene references wired in the inspector;
    /// the OnClick_* methods take no state from each other except NumberText, Count and the panel
    /// visibility they leave behind.
    /// </summary>
    public class DdWindow_Quiz : JWindow_base
    {
        public eQuizType QuizType;
        /// <summary>
        /// Shows the quiz ID passed to StartQuiz, prefixed with a label.
        /// </summary>
        public Text TestText;
        /// <summary>
        /// Entry display and the only store of the typed answer: every check reads it back with
        /// int.Parse, so it must stay a non-empty run of digits, which the keypad methods keep when
        /// given single digits 0 to 9.
        /// </summary>
        public Text NumberText;
        /// <summary>
        /// Quiz, Answer and Result are toggled together: the two keypad-side panels are hidden
        /// while Result is shown, and restored when a wrong answer is dismissed.
        /// </summary>
        public GameObject Quiz;
        public GameObject Answer;
        public GameObject Result;
        public Text Result_Text;

        /// <summary>
        /// Root of the stage hierarchy; handlers read its first child and find pages below it by
        /// name ("Page1", "Page2", "Page3"), so renaming or reordering those children breaks the
        /// lookups.
        /// </summary>
        public GameObject StageRoot;
        /// <summary>
        /// Only its DdWindow_Hint component is used, to switch on that window's Smoke_Quiz effect
        /// after the first quiz is solved.
        /// </summary>
        public GameObject Hint;
        /// <summary>
        /// Smoke effects turned on beside a revealed reward: the stone one for several page
        /// quizzes, the axe one for the stage 5 boxes and the box one for the stage 6 boxes.
        /// </summary>
        public GameObject Smoke_stone;
        public GameObject Smoke_axe;
        /// <summary>
        /// Shown only by the sign quiz, which reveals no page object of its own.
        /// </summary>
        public GameObject UI_QuizReward;
        /// <summary>
        /// Overwritten by the sign quiz with the sign object it finds, so any inspector value is
        /// replaced once that quiz is solved.
        /// </summary>
        public GameObject TargetObj;
        public GameObject Box_2_1;
        public GameObject Smoke_box;

        public Text Title;
        public Text Body;
        public Image Q_Image;
        public Text text_Answer;
        /// <summary>
        /// Number of wrong confirmations so far; the correct answer is revealed once it exceeds 1
        /// at the moment of a miss. Nothing in this class sets it back, so the reveal stays on for
        /// later misses in the same window.
        /// </summary>
        public int Count;

        /// <summary>
        /// Set by StartQuiz; only its QuizID is read here.
        /// </summary>
        DdNetData_Quiz _netdata = null;
        string _quizID;        

        /// <summary>
        /// Callback given to StartQuiz; invoked with true by OnClick_Answer and with nothing else
        /// in this class.
        /// </summary>
        System.Action<bool> _onEventResult;
        /// <summary>
        /// Must run before OnClick_Answer for the callback to fire; calling it again replaces both
        /// the callback and the stored data.
        /// </summary>
        public void StartQuiz(DdNetData_Quiz netData, System.Action<bool> fun_res)
        {
            _onEventResult = fun_res;
            _netdata = netData;
            TestText.text = $"퀴즈:{_netdata.QuizID}";
        }

        /// <summary>
        /// Reports success to the caller's callback first and then asks the main game to close the
        /// current quiz, so the callback runs while the window is still open.
        /// </summary>
        public void OnClick_Answer()
        {
            // The null-conditional call lets this button work even if StartQuiz was never called.
            _onEventResult?.Invoke(true);
            DdRoot.Instance.MainGame.CloseCurrentQuiz();
        }
        /// <summary>
        /// Appends one keypad digit to NumberText; the text stays within about eight characters,
        /// which keeps int.Parse inside the int range (99999999 at most).
        /// </summary>
        public void OnClick_Number(int number)
        {
            // The limit is checked before appending, so a seven-character entry can still take one
            // more digit, giving eight; an eight-character one is left as is.
            if(NumberText.text.Length > 7)
            {
                return;
            }
            // A lone "0" is a placeholder rather than a typed digit: pressing 5 on "0" gives "5",
            // not "05".
            if(NumberText.text == "0")
            {
                NumberText.text = number.ToString();
                return;
            }
            // Example: "5" then 3 gives "53".
            NumberText.text += number.ToString();            
        }
        /// <summary>
        /// Backspace for NumberText that never leaves it empty, because an empty string would make
        /// int.Parse throw FormatException in every later check.
        /// </summary>
        public void OnClick_RemoveNumber()
        {                        
            // Deleting the last remaining character puts the "0" placeholder back, so "5" becomes
            // "0" rather than "".
            if(NumberText.text.Length == 1)
            {
                NumberText.text = "0";
                return;
            }            
            // Longer entries lose their final character: "53" becomes "5".
            if (NumberText.text.Length > 1)
            {                
                NumberText.text = NumberText.text.Remove(NumberText.text.Length - 1);
            }            
        }
        /// <summary>
        /// Confirm press: compares the typed number with the quest answer and swaps the keypad
        /// panels for the Result panel with a matching message and sound. The sixteen branches for
        /// number 1 to 16 run identical code, so the argument only decides whether anything
        /// happens; any other value leaves the window unchanged.
        /// </summary>
        public void OnClick_OK(int number)
        {
            // The quest comes from shared manager state (_grade and _random), not from _netdata,
            // so the answer checked depends on what those fields hold when the button is pressed.
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            // Branch 1 of 16; each returns right after showing the Result panel, so at most one
            // branch runs per press.
            if (number == 1)
            {
                // int.Parse of the display, which the keypad methods keep as digits; a correct
                // entry gets the success message and the "Special5" effect, any other value gets
                // the retry message and "Menu3C".
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                // Hiding both keypad panels before showing Result leaves only the outcome on
                // screen until a ResultOK handler runs.
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 2)
            {
                if(int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 3)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 4)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 5)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 6)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 7)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 8)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 9)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 10)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 11)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 12)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 13)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 14)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 15)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }
            else if (number == 16)
            {
                if (int.Parse(NumberText.text) == quest.Answer)
                {
                    Result_Text.text = "정답! 대단한걸요?";
                    JSoundManager.Instance.PlayEffectSync("Special5", 1f, 0);
                    Debug.Log("정답");
                }
                else
                {
                    Result_Text.text = "음.. 다시 한번 생각해볼까요?";
                    JSoundManager.Instance.PlayEffectSync("Menu3C", 1f, 0);
                    Debug.Log("땡");
                }
                Quiz.SetActive(false);
                Answer.SetActive(false);
                Result.SetActive(true);
                return;
            }            
        }
        /// <summary>
        /// Result-panel OK for the quiz at Window_Quiz[0]: on a correct entry it closes the quiz
        /// and reveals the page-one reward tagged "Quiz01_Reward"; otherwise it reopens the keypad
        /// for another try. The other ResultOK handlers follow the same two-branch shape with their
        /// own window index and reward.
        /// </summary>
        public void OnClick_ResultOK()
        {
            // Same lookup as OnClick_OK; the typed text is still in NumberText because OnClick_OK
            // does not clear it, so this check repeats the earlier one.
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            // The else-if tests the exact opposite of this condition, so exactly one branch always
            // runs; the number is parsed once per test.
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                // Both the quiz window and the shared QuizRoot container are hidden before the
                // reward is searched for, so the quiz closes even if no matching page object is
                // found.
                DdScene_MainGame.instance.Setting.Window_Quiz[0].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                // Page objects are taken from the DdDungeonPage on the named page under
                // StageRoot's first child; Find returns null when the name is missing, which would
                // end the method with an exception at GetComponent.
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    // Matches by the QuizID in the object's Setting; the return stops at the first
                    // match, so only one object is revealed even if several share the tag.
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz01_Reward")
                    {
                        array[i].gameObject.SetActive(true);
                        // Switched on only when a match was found, since the return above is
                        // inside the loop.
                        Hint.GetComponent<DdWindow_Hint>().Smoke_Quiz.SetActive(true);
                        return;
                    }
                }
            }
            else if(int.Parse(NumberText.text) != quest.Answer)
            {
                // Count is read before it is incremented: starting from 0, the first miss sees 0
                // and the second sees 1, so the answer first appears on the third wrong
                // confirmation.
                if(Count > 1)
                {
                    // Once shown, text_Answer stays visible; this class never hides it again.
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                // Restoring Quiz and Answer while hiding Result reverses what OnClick_OK did, so
                // the player is back at the keypad.
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                // Puts back the "0" placeholder so the next digit replaces it rather than being
                // appended to the wrong answer.
                NumberText.text = "0";
                Count += 1;            
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[1]: the reward tagged "Quiz02_Reward" is on Page2, and a
        /// correct answer also records Boxright_Unlock in the main game's shared _state.
        /// </summary>
        public void OnClick_ResultOK_1_2()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[1].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);                           
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page2").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz02_Reward")
                    {
                        array[i].gameObject.SetActive(true);
                        // _state is set after the reward is shown and only when a matching object
                        // exists, because the return inside the loop ends the method; without a
                        // match the state is left unchanged.
                        DdScene_MainGame.instance._state = eCombinationState.Boxright_Unlock;                                              
                        return;
                    }
                }
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;            
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[2]: reveals the Page2 object tagged "Quiz03_Reward" with the
        /// stone smoke effect.
        /// </summary>
        public void OnClick_ResultOK_1_3()
        {            
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);            
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[2].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page2").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz03_Reward")
                    {
                        // The smoke is started only inside the match, so no effect plays when the
                        // tag is absent from the page.
                        Smoke_stone.SetActive(true);
                        array[i].gameObject.SetActive(true);                        
                        return;
                    }
                }
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;            
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[3]: instead of revealing a page object it marks a fixed sign
        /// object as solved and shows the reward panel.
        /// </summary>
        public void OnClick_ResultOK_1_3_Sign()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[3].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);                
                // The path Page3/Object6_Sign under StageRoot's first child is looked up by name
                // each time, and the result is kept in the public TargetObj field.
                TargetObj = StageRoot.transform.GetChild(0).Find("Page3").Find("Object6_Sign").gameObject;
                // Sets isCorrect on that object's own Setting, where the sign's
                // DdDungeonPageObject can read it.
                TargetObj.GetComponent<DdDungeonPageObject>().Setting.isCorrect = true;
                // Shown only when the answer is correct; the wrong branch leaves it hidden.
                UI_QuizReward.SetActive(true);                          
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;            
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[4]: reveals the Page3 object tagged "Quiz05_Reward" with the
        /// stone smoke effect.
        /// </summary>
        public void OnClick_ResultOK_1_3_MoonBox()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[4].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);                                
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page3").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    // The tag is "Quiz05_Reward", while this handler closes Window_Quiz[4]; the
                    // tag and the window index are set separately in each handler.
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz05_Reward")
                    {
                        Smoke_stone.SetActive(true);
                        array[i].gameObject.SetActive(true);                        
                        return;
                    }
                }
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[5], one of three stone quizzes on Page1: a correct answer uses
        /// up an inventory item and advances the matching page object instead of only revealing it.
        /// </summary>
        public void OnClick_ResultOK_1_2_2_LeftStone()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[5].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz06_Reward")
                    {
                        // "Item41" is removed before the phase call, so the item is gone when the
                        // object's Onclick_Phase1_2 runs.
                        DdScene_MainGame.instance.Setting.Inventory.RemoveItem("Item41");                        
                        // The object is advanced through its own Onclick_Phase1_2 rather than set
                        // active, so what appears next depends on that method.
                        array[i].GetComponent<DdDungeonPageObject>().Onclick_Phase1_2();
                        return;
                    }
                }
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[6]: same flow as the left stone, with tag "Quiz07_Reward" and
        /// item "Item45".
        /// </summary>
        public void OnClick_ResultOK_1_2_2_MiddleStone()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[6].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz07_Reward")
                    {
                        // Each stone handler removes a different item ("Item41", "Item45",
                        // "Item47"), so the three stones can be solved in any order without one
                        // consuming another's item.
                        DdScene_MainGame.instance.Setting.Inventory.RemoveItem("Item45");                        
                        array[i].GetComponent<DdDungeonPageObject>().Onclick_Phase1_2();
                        return;
                    }
                }
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[7]: the right stone, with tag "Quiz08_Reward" and item
        /// "Item47".
        /// </summary>
        public void OnClick_ResultOK_1_2_2_RightStone()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[7].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz08_Reward")
                    {
                        DdScene_MainGame.instance.Setting.Inventory.RemoveItem("Item47");                        
                        array[i].GetComponent<DdDungeonPageObject>().Onclick_Phase1_2();
                        return;
                    }
                }
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                // Only Result is hidden here; the Quiz and Answer lines above bring the keypad
                // back as in every other handler.
                Result.SetActive(false);                
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[8]: reveals the "Quiz09_Reward" object, uses up "Item61" and
        /// then hides the box object on Page1.
        /// </summary>
        public void OnClick_ResultOK_2_1_Box()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[8].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);                
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                // This loop has neither break nor return, so every page object tagged
                // "Quiz09_Reward" is revealed and "Item61" removal runs once per match; with
                // exactly one match it behaves like the other handlers.
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz09_Reward")
                    {
                        DdScene_MainGame.instance.Setting.Inventory.RemoveItem("Item61");
                        Smoke_stone.SetActive(true);
                        array[i].gameObject.SetActive(true);                        
                    }
                }
                // Hidden after the loop, so the box goes away on a correct answer even when no
                // reward object matched.
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object10_Box").gameObject.SetActive(false);
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[9]: reveals the "Quiz10_Reward" object with stone smoke, then
        /// hides the bird object on Page1.
        /// </summary>
        public void OnClick_ResultOK_2_1_Bird()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[9].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);                
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.QuizID == "Quiz10_Reward")
                    {                        
                        Smoke_stone.SetActive(true);
                        array[i].gameObject.SetActive(true);                        
                        // break instead of return keeps the method running after the first match,
                        // so the hide step below always follows.
                        break;
                    }
                }
                // Like the box handlers, the hidden object is found by its fixed name under Page1,
                // not through the page-object array.
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object6_Bird").gameObject.SetActive(false);
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[10], first of three stage 5 boxes: the reward is found by the
        /// item it gives (RewardItemID "Item86") rather than by a quiz tag.
        /// </summary>
        public void OnClick_ResultOK_5_Box1()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[10].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    // Matching on RewardItemID means two page objects giving the same item would
                    // be ambiguous; break keeps only the first.
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item86")
                    {
                        // The axe smoke effect is shared by all three stage 5 boxes.
                        Smoke_axe.SetActive(true);
                        array[i].gameObject.SetActive(true);                       
                        break;
                    }
                }
                // The solved box is hidden by name once the reward is shown, leaving the reward
                // object in its place.
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object7_Box1").gameObject.SetActive(false);
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }

        }
        /// <summary>
        /// Result OK for Window_Quiz[11]: second stage 5 box, revealing the object whose
        /// RewardItemID is "Item87" and hiding Object8_Box2.
        /// </summary>
        public void OnClick_ResultOK_5_Box2()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[11].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    // Reward search by item ID, as in the other stage 5 and stage 6 handlers.
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item87")
                    {
                        Smoke_axe.SetActive(true);
                        array[i].gameObject.SetActive(true);
                        
                        break;
                    }
                }
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object8_Box2").gameObject.SetActive(false);
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[12]: third stage 5 box, revealing the "Item89" reward; unlike
        /// boxes 1 and 2 it also removes "Item82" from the inventory.
        /// </summary>
        public void OnClick_ResultOK_5_Box3()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[12].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item89")
                    {
                        Smoke_axe.SetActive(true);
                        array[i].gameObject.SetActive(true);                       
                        break;
                    }
                }
                // Removal happens after the loop, so the item is taken on a correct answer whether
                // or not the reward object was found.
                DdScene_MainGame.instance.Setting.Inventory.RemoveItem("Item82");
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object9_Box3").gameObject.SetActive(false);
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[13]: first stage 6 box, revealing the page object that gives
        /// "Item94" with the box smoke effect and hiding Object5_Box1.
        /// </summary>
        public void OnClick_ResultOK_6_Box1()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[13].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item94")
                    {
                        // Box smoke is shared by the three stage 6 boxes.
                        Smoke_box.SetActive(true);                        
                        array[i].gameObject.SetActive(true);                        
                        break;
                    }
                }
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object5_Box1").gameObject.SetActive(false);
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[14]: second stage 6 box; besides revealing the "Item93" reward
        /// it shows a toast message, uses up "Item94" and moves the shared _state to Stage6_Sadari.
        /// </summary>
        public void OnClick_ResultOK_6_Box2()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[14].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    // "Item94", given by the first stage 6 box, is the item this handler later
                    // removes, so the first box is normally solved before this one.
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item93")
                    {
                        Smoke_box.SetActive(true);
                        array[i].gameObject.SetActive(true);
                        
                        break;
                    }
                }
                // TI is switched off, given new text and switched back on before its Animator
                // plays "TI_Active", so the toast appears with this message even if it was already
                // showing.
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.TI_text.text = "사다리 덕분에 높은 곳에 있는 상자를 확인할 수 있어요!";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);                
                // The state name passed to Play must exist in TI's Animator controller.
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object6_Box2").gameObject.SetActive(false);
                // The item is removed after the toast and the box hide, on every correct answer
                // regardless of whether the reward was found.
                DdScene_MainGame.instance.Setting.Inventory.RemoveItem("Item94");
                // Set last, once the scene changes above are done, so the shared state ends up as
                // Stage6_Sadari.
                DdScene_MainGame.instance._state = eCombinationState.Stage6_Sadari;
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
        /// <summary>
        /// Result OK for Window_Quiz[15]: third stage 6 box, revealing the "Item95" reward, showing
        /// a toast and moving the shared _state to Stage6_Jewel; no inventory item is removed here.
        /// </summary>
        public void OnClick_ResultOK_6_Box3()
        {
            DdDataInfo_Quest quest = ExcelDataInfoManager.Instance.FindQusetTableData(ExcelDataInfoManager.Instance._grade, ExcelDataInfoManager.Instance._random);
            if (int.Parse(NumberText.text) == quest.Answer)
            {
                DdScene_MainGame.instance.Setting.Window_Quiz[15].gameObject.SetActive(false);
                DdScene_MainGame.instance.Setting.QuizRoot.SetActive(false);
                DdDungeonPageObject[] array = StageRoot.transform.GetChild(0).Find("Page1").GetComponent<DdDungeonPage>()._pageObjects;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].GetComponent<DdDungeonPageObject>().Setting.RewardItemID == "Item95")
                    {
                        Smoke_box.SetActive(true);
                        array[i].gameObject.SetActive(true);                       
                        break;
                    }
                }
                // Same off, set text, on and play sequence as the second box, so a toast already
                // on screen is shown again with this message.
                DdScene_MainGame.instance.Setting.TI.SetActive(false);
                DdScene_MainGame.instance.Setting.TI_text.text = "비석에 맞는 구슬을 발견했어요!";
                DdScene_MainGame.instance.Setting.TI.SetActive(true);
                DdScene_MainGame.instance.Setting.TI.GetComponent<Animator>().Play("TI_Active");                              
                StageRoot.transform.GetChild(0).Find("Page1").Find("Object7_Box3").gameObject.SetActive(false);
                // Overwrites whatever _state the second box set, so the state reflects the box
                // solved most recently.
                DdScene_MainGame.instance._state = eCombinationState.Stage6_Jewel;
                return;
            }
            else if (int.Parse(NumberText.text) != quest.Answer)
            {
                // As in every handler, the answer reveal depends only on Count, which all sixteen
                // quizzes in this window share.
                if (Count > 1)
                {
                    text_Answer.gameObject.SetActive(true);
                    text_Answer.text = $"정답 : {quest.Answer}";
                }
                Quiz.SetActive(true);
                Answer.SetActive(true);
                Result.SetActive(false);
                NumberText.text = "0";
                Count += 1;
            }
        }
    }   
}
