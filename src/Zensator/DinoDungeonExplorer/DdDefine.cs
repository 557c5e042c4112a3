/*
 * Declares the game's enums: the puzzle states a stage moves through, the minigames that
 * DdScene_MainGame opens, and the message box and quiz kinds.
 */
namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// The scene-wide puzzle state. The code compares states by their order (Stage2_Crown,
    /// FindTheEnding_Stage2, CrackedWall), so new values go where those comparisons stay right.
    /// </summary>
    public enum eCombinationState
    {
        Stage1_1,
        Stage1_Dragonfly,
        Dragonfly_UnLock,
        Toad_Lock,
        Toad_Unlock,
        Door_Open,
        Door_QuizClear,
        Stage1_2,
        Boxright_Unlock,
        SignActive_1_2,
        BackStage1_1,
        SignActive_1_1,
        BackStage1_2,
        Redstone,
        Door1_2_Open,
        Stage1_3,
        Stage1_3_myobi,
        Stage2_Crown,
        Stage1_3_puzzle_clear,
        SignActive_1_3,
        FindTheEnding_Stage2,
        CrackedWall,
        BackStage1_2_2,
        BackStage1_2_2_RightStone,
        Stage2_1,
        Stage2_1_Fish,
        Stage2_1_Bird,
        Stage2_1_Knife,
        Stage2_1_Tree,
        Stage5,
        Stage5_Monkey,
        Stage5_QuizTime,
        Stage5_HitTree,
        Stage5_Key,
        Stage6,
        Stage6_Key,
        Stage6_Sadari,
        Stage6_Jewel,
        Stage6_Sab,
    }

    /// <summary>
    /// StartMinigame and EndMinigame cast a value to int and use it as an index into
    /// DdScene_MainGame.Setting.Minigames, so Minigame7 needs that array to hold at least eight
    /// windows, and None reads entry 0.
    /// </summary>
    public enum eMinigameType
    {
        None = 0,
        Minigame2 = 2,
        Minigame4 = 4,
        Minigame5 = 5,
        Minigame6 = 6,
        Minigame7 = 7,
    }

    /// <summary>
    /// ShowMessageBox takes a value of this type but does not read it.
    /// </summary>
    public enum eMessageBoxType
    {
        OK,
    }

    public enum eQuizType
    {
    }
}
