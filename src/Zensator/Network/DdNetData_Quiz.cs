namespace Zensator.Network
{
    /// <summary>
    /// The quiz that DdWindow_Quiz.StartQuiz is started with.
    /// </summary>
    public class DdNetData_Quiz
    {
        public string QuizID;
    }
}
