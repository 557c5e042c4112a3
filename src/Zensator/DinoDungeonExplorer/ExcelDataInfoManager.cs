using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Zensator.DinoDungeonExplorer
{
    /// <summary>
    /// One row of the quest table (Resources/QuestTable.json).
    /// </summary>
    public class DdDataInfo_Quest
    {
        public int Stage;
        public int Grade;
        /// <summary>Unique within its grade.</summary>
        public int Number;
        /// <summary>Its line breaks are written as \n.</summary>
        public string Quest;
        /// <summary>The name of the question's image among DdScene_Lobby.Quiz_Image.</summary>
        public string QuestFile;
        public int Answer;
    }

    /// <summary>
    /// Holds the data tables: the quest table, and the item table that gives each item id its name.
    /// _grade and _random pick the current question.
    /// </summary>
    public class ExcelDataInfoManager : SingletonDonDestoryMono<ExcelDataInfoManager>
    {
        public int _grade;
        public int _random;

        private List<DdDataInfo_Quest> _quests;
        private Dictionary<string, string> _itemNames;

        protected override void Awake()
        {
            base.Awake();
            _quests = JsonConvert.DeserializeObject<List<DdDataInfo_Quest>>(Resources.Load<TextAsset>("QuestTable").text);
            _itemNames = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("ItemTable").text);
        }

        /// <summary>
        /// Sets _random to the number of one of that stage's questions, drawn at random.
        /// </summary>
        public void RandomCount(int stage)
        {
            List<DdDataInfo_Quest> questions = _quests.FindAll(q => q.Stage == stage);
            _random = questions[Random.Range(0, questions.Count)].Number;
        }

        public DdDataInfo_Quest FindQusetTableData(int grade, int random)
        {
            return _quests.Find(q => q.Grade == grade && q.Number == random);
        }

        /// <summary>
        /// The item's name; an item the table does not name keeps its id.
        /// </summary>
        public string FindItemName(string itemID)
        {
            return _itemNames.TryGetValue(itemID, out string name) ? name : itemID;
        }
    }
}
