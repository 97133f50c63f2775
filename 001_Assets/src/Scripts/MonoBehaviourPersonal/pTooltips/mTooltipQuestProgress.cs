/*
 * Lists up to a fixed number of quest conditions, each in a serialized row. A row has a text
 * label, an optional counter, a completion mark and a background. Initiate fills rows in order
 * from the conditions array and hides every row beyond its length. Hiding a row turns off all four
 * parts. Showing a row turns on only the label and background. The counter and completion mark are
 * set by the row's own Initiate before it calls Show.
 */
using UnityEngine;  
using System;

public class mTooltipQuestProgress : mTooltip
{
    [SerializeField]
    private WinCondition[] win_conditions = new WinCondition[3];

    public void Initiate(GameQuest.Condition[] conditions)
    {
        // Iterates over the rows, not the conditions, so conditions beyond the row count are not
        // shown.
        for (int i = 0; i < this.win_conditions.Length; i++)
        {
            if (i < conditions.Length)
            {
                this.win_conditions[i].Initiate(conditions[i]);
            }
            else
            {
                this.win_conditions[i].Show = false;
            }
        }
    }

    [Serializable]
    private class WinCondition
    {
        public UILabel label;
        public UILabel counter;
        public UISprite ready;
        public UISprite background;

        /// <summary>
        /// Write-only property; showing never enables the counter or completion mark itself.
        /// </summary>
        public bool Show
        {
            set
            {
                this.label.enabled = value;
                this.background.enabled = value;
                if (!value)
                {
                    this.counter.enabled = false;
                    this.ready.enabled = false;
                }
            }
        }

        public void Initiate(GameQuest.Condition con)
        {
            this.label.text = con.localizeText;
            if (con.isCounter)
            {
                // Example: 3 of 10 gives "3/10".
                this.counter.text = string.Concat(new object[] { con.currentCount, "/", con.maxCount });
                this.counter.enabled = true;
            }
            else
            {
                this.counter.enabled = false;
            }
            this.ready.enabled = con.isComplete;
            // Called last so the label and background appear after the optional parts are set.
            this.Show = true;
        }
    }
}
