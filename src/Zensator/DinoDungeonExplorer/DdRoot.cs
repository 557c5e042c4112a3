/*
 * Awake keeps the latest DdRoot in Instance, so DdScene_MainGame reaches the single quiz window
 * that StartQuiz shows and CloseCurrentQuiz hides.
 */
using System;
using UnityEngine;

namespace Zensator.DinoDungeonExplorer
{
    public class DdRoot : MonoBehaviour
    {
        public static DdRoot Instance;

        [Serializable]
        public class NResourceSetting
        {
            /// <summary>The quiz window that StartQuiz opens.</summary>
            public GameObject QuizPrefabs;
        }
        public NResourceSetting ResourceSetting = new NResourceSetting();

        public DdScene_MainGame MainGame => DdScene_MainGame.instance;

        private void Awake()
        {
            Instance = this;
        }
    }
}
