/*
 * Shows a simulated loading percentage that rises from 0 to 100 over three seconds, driven by a
 * coroutine started in Start.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace WoodenGUI
{
    public class LoadingMenu : Menu
    {
        public TMP_Text PercentageText;

        void Start()
        {
            StartCoroutine(UpdateTime());
        }

        private IEnumerator UpdateTime()
        {
            float elapsedTime = 0;

            // Steps once per frame. The last frame can overshoot 3s; it shows 100%.
            while (elapsedTime < 3f)
            {
                elapsedTime += Time.deltaTime;

                // At 1.5 s elapsed this gives 1.5 / 3 * 100 = 50, shown as "50.0%".
                float loadingPercent = System.Math.Min(elapsedTime / 3f * 100, 100f);
                PercentageText.text = string.Format("{0:F1}%", loadingPercent);

                yield return null;
            }
        }
    }
}
