/*
 * Swaps the main texture of a renderer's first material to another texture and back, for effects
 * such as a blink. One coroutine, started from Start, does all the timing. It gives each entry a
 * random first start time, then every quarter second plays one due entry to completion and
 * schedules it again. While an entry plays, no other entry is checked, so entries never overlap.
 */
using System;
using System.Collections;
using UnityEngine;

public class imagePlayAnimation : MonoBehaviour
{
    [Serializable]
    public class imageAnimation
    {
        public Renderer changeRenderer;
        public Texture  changeTexture;
        [HideInInspector] public float startTime;
        [HideInInspector] public int   countPlay;
        public bool     isSpecial;
        public string   name        = "Blink";
        public float    minTime     = 3;
        public float    maxTime     = 5;
        public int      count       = 2;
        public float    length      = 1;

        /// <summary>
        /// Draws a new value on each read, from minTime to maxTime; with the defaults 3 and 5, an
        /// entry waits 3 to 5 seconds after its last play.
        /// </summary>
        public float timeNext { get { return UnityEngine.Random.Range(minTime, maxTime); } }
    }

    public imageAnimation[] listAnimation;

    void Start()
    {
        StartCoroutine( PlayAnimation() );
    }

    private IEnumerator PlayAnimation()
    {
        for ( int i = 0; i < listAnimation.Length; i++ )
        {
            listAnimation[i].startTime = Time.realtimeSinceStartup + listAnimation[i].timeNext;
        }

        while ( true )
        {
            yield return new WaitForSeconds( 0.25f );
            int playIndex = -1;
            int maxPlay = 100000000;
            for ( int i = 0; i < listAnimation.Length; i++ )
            {
                if ( listAnimation[i].isSpecial ) continue;
                // Of the due entries that are not special, the one played least often wins. The
                // strict < keeps the lowest index on ties, so entries with equal counts play in
                // index order.
                if ( Time.realtimeSinceStartup > listAnimation[i].startTime && listAnimation[i].countPlay < maxPlay)
                {
                    playIndex = i;
                    maxPlay = listAnimation[i].countPlay;
                }
            }

            if ( playIndex < 0 ) continue;

            int count = listAnimation[playIndex].count;
            Texture save = listAnimation[playIndex].changeRenderer.materials[0].mainTexture;

            listAnimation[playIndex].countPlay++;
            // Each repeat shows changeTexture for length seconds, then the saved texture for
            // length seconds; count 2 with length 1 takes 4 seconds in all.
            while ( count > 0 )
            {
                count--;
                listAnimation[playIndex].changeRenderer.materials[0].mainTexture = listAnimation[playIndex].changeTexture;
                yield return new WaitForSeconds( listAnimation[playIndex].length );
                listAnimation[playIndex].changeRenderer.materials[0].mainTexture = save;
                yield return new WaitForSeconds( listAnimation[playIndex].length );
            }

            listAnimation[playIndex].startTime = Time.realtimeSinceStartup + listAnimation[playIndex].timeNext;

            // All counters reset when the played entry reaches the starting maxPlay value, because
            // an entry at that count could no longer pass the < test.
            if ( listAnimation[playIndex].countPlay == 100000000 )
            {
                for ( int i = 0; i < listAnimation.Length; i++ )
                {
                    listAnimation[i].countPlay = 0;
                }
            }
        }
    }
}
