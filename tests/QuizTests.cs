/*
 * Drives the dungeon quiz windows through the DungeonTest helpers. Each test either touches a quiz
 * object or sets ExcelDataInfoManager's _grade and _random to pick a quest row. It then presses
 * the keypad and result handlers and checks which windows are visible, their texts, rewards and
 * the combination state.
 */
using UnityEngine;
using Xunit;
using Zensator.DinoDungeonExplorer;

public class QuizTests : DungeonTest
{
    private static ExcelDataInfoManager Data => ExcelDataInfoManager.Instance;

    [Fact]
    public void OnTouchQuizAsksAQuestionOfTheStagesGradeWithItsImage()
    {
        DdDungeonPageObject box = Obj("Item24");
        // Argument 2 opens Keypads[1], and later 11 opens Keypads[10]: the window index is one
        // less than the argument.
        box.OnTouch_Quiz(2);
        DdWindow_Quiz window = Keypads[1];
        Assert.Equal(3, Data._grade);
        DdDataInfo_Quest quest = Data.FindQusetTableData(3, Data._random);
        Assert.Equal(1, quest.Stage);
        // Literal backslash-n pairs in the quest text become real line breaks in the title.
        Assert.Equal(quest.Quest.Replace("\\n", "\n"), window.Title.text);
        Assert.Equal(quest.QuestFile, window.Q_Image.sprite.name);
        Assert.True(window.gameObject.activeSelf && Game.Setting.QuizRoot.activeSelf && window.Quiz.activeSelf);
        Assert.False(window.Result.activeSelf || box.gameObject.activeSelf);

        // Renaming the first stage object to stage 5 moves the chosen grade from 3 to 4. The axe
        // box, unlike the first box, stays active after touching.
        Dino.StageRoot.transform.GetChild(0).name = "DungeonStage5(Clone)";
        DdDungeonPageObject axeBox = Obj("Item79");
        axeBox.OnTouch_Quiz(11);
        Assert.Equal(4, Data._grade);
        Assert.Equal(5, Data.FindQusetTableData(4, Data._random).Stage);
        Assert.True(Keypads[10].gameObject.activeSelf && axeBox.gameObject.activeSelf);
    }

    [Fact]
    public void TheKeypadReplacesThePlaceholderTakesEightDigitsAndDeletesBackToZero()
    {
        DdWindow_Quiz window = Keypads[0];
        // On the "0" placeholder, pressing 0 keeps "0" and the next digit replaces it instead of
        // appending.
        window.OnClick_Number(0);
        Assert.Equal("0", window.NumberText.text);
        window.OnClick_Number(4);
        window.OnClick_Number(2);
        Assert.Equal("42", window.NumberText.text);
        for (int i = 0; i < 8; i++)
            window.OnClick_Number(9);
        // Input stops at eight characters: "42" plus six of the eight 9s.
        Assert.Equal("42999999", window.NumberText.text);
        for (int i = 0; i < 7; i++)
            window.OnClick_RemoveNumber();
        Assert.Equal("4", window.NumberText.text);
        window.OnClick_RemoveNumber();
        window.OnClick_RemoveNumber();
        // Deleting the last digit restores the "0" placeholder, and a further delete leaves it as
        // it is.
        Assert.Equal("0", window.NumberText.text);
    }

    [Fact]
    public void OkJudgesTheAnswerAgainstTheQuestTable()
    {
        DdWindow_Quiz window = Keypads[0];
        Data._grade = 3;
        Data._random = 1;
        window.NumberText.text = "8";
        // With grade 3 and row 1, "8" is judged right for argument 1. "7" is right for 17 but
        // wrong for 16, so the argument selects which answer is compared.
        window.OnClick_OK(1);
        Assert.Equal("정답! 대단한걸요?", window.Result_Text.text);
        Assert.True(window.Result.activeSelf);
        Assert.False(window.Quiz.activeSelf || window.Answer.activeSelf);
        window.NumberText.text = "7";
        window.OnClick_OK(17);
        Assert.Equal("정답! 대단한걸요?", window.Result_Text.text);
        window.OnClick_OK(16);
        Assert.Equal("음.. 다시 한번 생각해볼까요?", window.Result_Text.text);
    }

    [Fact]
    public void AResultHandlerSendsAMissBackShowsTheAnswerFromTheThirdAndRewardsTheRightAnswer()
    {
        DdDungeonPageObject reward = Dino.PageObject(Scene.Find("Page2"), "Reward", "Item28");
        reward.Setting.QuizID = "Quiz02_Reward";
        reward.gameObject.SetActive(false);
        DdWindow_Quiz window = Keypads[1];
        window.gameObject.SetActive(true);
        Game.Setting.QuizRoot.SetActive(true);
        Data._grade = 3;
        Data._random = 2;
        // Each miss resets the input to "0", returns to the quiz and hides the result. The answer
        // text stays hidden until after the third miss, when it shows 18.
        for (int miss = 1; miss <= 3; miss++)
        {
            Assert.False(window.text_Answer.gameObject.activeSelf);
            window.NumberText.text = "5";
            window.Result.SetActive(true);
            window.OnClick_ResultOK_1_2();
            Assert.True(window.Quiz.activeSelf && window.Answer.activeSelf && !window.Result.activeSelf);
            Assert.Equal("0", window.NumberText.text);
        }
        Assert.Equal("정답 : 18", window.text_Answer.text);

        window.NumberText.text = "18";
        window.OnClick_ResultOK_1_2();
        // The right answer activates the reward object and sets Boxright_Unlock, then closes both
        // the window and the quiz root.
        Assert.True(reward.gameObject.activeSelf);
        Assert.Equal(eCombinationState.Boxright_Unlock, State);
        Assert.False(window.gameObject.activeSelf || Game.Setting.QuizRoot.activeSelf);

        Data._grade = 4;
        Data._random = 7;
        DdDungeonPageObject jewel = Obj("Item95", active: false);
        Obj("", "Object7_Box3");
        Keypads[15].NumberText.text = "8475";
        // Grade 4 with row 7 accepts "8475" for this handler, which reveals the jewel and hides
        // the Box3 object.
        Keypads[15].OnClick_ResultOK_6_Box3();
        Assert.True(jewel.gameObject.activeSelf);
        Assert.False(Scene.Find("Object7_Box3").activeSelf);
        Assert.Equal("비석에 맞는 구슬을 발견했어요!", Game.Setting.TI_text.text);
        Assert.Equal(eCombinationState.Stage6_Jewel, State);
    }

    [Fact]
    public void ALockedObjectsQuizStartsThroughStartQuizAndItsAnswerGrantsTheReward()
    {
        GameObject window = DdRoot.Instance.ResourceSetting.QuizPrefabs;
        Click("Chest");
        Assert.True(window.activeSelf && Game.Setting.QuizRoot.activeSelf);
        Assert.Equal("퀴즈:Quiz01", window.GetComponent<DdWindow_Quiz>().TestText.text);
        Assert.False(Holds("Item12"));
        // Clicking Chest opens the shared quiz prefab with its quiz id shown. Answering grants
        // Item12 and closes it.
        window.GetComponent<DdWindow_Quiz>().OnClick_Answer();
        Assert.True(Holds("Item12"));
        Assert.Equal("상자에서 열쇠를 찾았어요!", Game.Setting.RewardPopup_explanation.text);
        Assert.False(window.activeSelf || Game.Setting.QuizRoot.activeSelf);
    }
}
