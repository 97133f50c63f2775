/*
 * Creates a scene object tagged EditorOnly that holds references to the quest, story and story
 * line arrays so they can be inspected.
 */
using UnityEngine;

public class pDebugGamePlay : MonoBehaviour
 {
    public GameQuest.Quest[] listQuests;
    public GameStory.Story[] listStories;
    public GameStoryLine.StoryEvent[] storyLineEvents;

    public static void Initiate()
     {
        pDebugGamePlay script = new GameObject { name = "__DebugGamePlay", tag = "EditorOnly" }.AddComponent<pDebugGamePlay>();
        script.storyLineEvents = pStoryLine.events;
        script.listQuests = pQuest.list;
        script.listStories = pStory.list;
     }
 }
